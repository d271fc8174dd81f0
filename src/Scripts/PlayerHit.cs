/*
 * Reacts to a Player-tagged collider entering this trigger in one of three ways, chosen by
 * PlayerHitState. It either alerts the parent enemy to chase, loads Destination, or saves a return
 * point and then loads Destination.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PlayerHit : MonoBehaviour
{
    public int PlayerHitState;
    public string Destination;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            switch (PlayerHitState)
            {
                case 0:
                    transform.parent.gameObject.GetComponent<EnemyNav>().PlayerLoc= other.gameObject.transform;
                    transform.parent.gameObject.GetComponent<EnemyNav>().State = 1;
                    break;
                case 1:
                    SceneManager.LoadScene(Destination);
                    break;
                case 2:
                    // Takes a point 3 units behind the trigger along its local forward axis,
                    // rounded and stored for PlayerControls to use when the main area loads.
                    Vector3 dPos = transform.TransformPoint(Vector3.forward * -3);
                    PlayerPrefs.SetInt("XLoc", Mathf.RoundToInt(dPos.x));
                    PlayerPrefs.SetInt("YLoc", Mathf.RoundToInt(dPos.y));
                    PlayerPrefs.SetInt("ZLoc", Mathf.RoundToInt(dPos.z));
                    SceneManager.LoadScene(Destination);
                    PlayerPrefs.Save();
                    break;
            }
        }
    }
}
