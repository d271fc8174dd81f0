using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Continues with saved progress kept.
        if(Input.GetButtonUp("AButt"))
        {
            SceneManager.LoadScene("Scenes/MainWorld");
        }
        // Starts over: all saved progress is deleted.
        if(Input.GetButtonUp("AcutalAButt"))
        {
            SceneManager.LoadScene("Scenes/MainWorld");
            PlayerPrefs.DeleteAll();
        }
        if(Input.GetButtonUp("UButt"))
        {
            Application.Quit();
        }
    }
}
