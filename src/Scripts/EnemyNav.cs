/*
 * Controls a world enemy that stands still until a trigger switches it to chasing the player. Once
 * close enough, it starts the battle scene and saves who was fought and where the player stood.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyNav : MonoBehaviour
{
    public Vector3 Locs;
    public Transform PlayerLoc;
    public int State;
    // Start is called before the first frame update
    void Start()
    {
        // A new enemy is stored as 1. Combat writes 0 under this name after a win, which hides the
        // enemy from then on.
        if (!PlayerPrefs.HasKey(gameObject.name))
        {
            PlayerPrefs.SetInt(gameObject.name, 1);
        }
        if (PlayerPrefs.GetInt(gameObject.name, 0) == 0)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (State)
        {
            case 0:
                gameObject.transform.GetChild(0).gameObject.GetComponent<NavMeshAgent>().destination = gameObject.transform.position;
                break;
            case 1:
                Locs = PlayerLoc.position;
                gameObject.transform.GetChild(0).gameObject.GetComponent<NavMeshAgent>().destination = Locs;
                // Distance is measured from the first child, which carries the NavMeshAgent,
                // because the agent moves that child rather than this object.
                if (Vector3.Distance(gameObject.transform.GetChild(0).position, Locs) < 2)
                {
                    SceneManager.LoadScene("Scenes/BattleArea");
                    PlayerPrefs.SetString("Opponent", gameObject.name);
                    // The position is rounded to whole units so PlayerControls can restore it when
                    // the main world loads again.
                    PlayerPrefs.SetInt("XLoc", Mathf.RoundToInt(PlayerLoc.position.x));
                    PlayerPrefs.SetInt("YLoc", Mathf.RoundToInt(PlayerLoc.position.y));
                    PlayerPrefs.SetInt("ZLoc", Mathf.RoundToInt(PlayerLoc.position.z));
                    PlayerPrefs.Save();
                }
                break;
        }
    }
}
