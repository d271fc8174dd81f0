using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HasHappened : MonoBehaviour
{
    public string ThingString;
    public GameObject HasHappend;
    public GameObject NotHappend;
    // Start is called before the first frame update
    void Start()
    {
       // Only the key's presence is checked, not its value, so even a stored 0 counts as happened.
       if(PlayerPrefs.HasKey(ThingString))
        {
            HasHappend.SetActive(true);
            NotHappend.SetActive(false);
        }
       else
        {
            NotHappend.SetActive(true);
            HasHappend.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
