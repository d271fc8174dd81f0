/*
 * Walks an NPC around a loop of waypoints. When the player presses confirm within 10 units, it
 * freezes both and steps through its dialogue one press at a time. Talking sets
 * PlayerControls.State to 1 and finishing sets it back to 0, and an optional PlayerPrefs flag
 * records that the conversation happened.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NPCLogic : MonoBehaviour
{
    public int CurDesNum;
    public Transform CurDes;
    public Transform[] DesList;
    public int State;
    public GameObject TextDisObj;
    public GameObject Player;
    public string[] Lines;
    public int CurLine;
    public bool UseHasHappened;
    public string HappendString;
    // Start is called before the first frame update
    void Start()
    {
        // Waypoints are the children of the second child, in order. At least one is needed, since
        // DesList[0] is read right away.
        DesList = new Transform[gameObject.transform.GetChild(1).childCount];
        for (int i = 0; gameObject.transform.GetChild(1).childCount > i; i++)
        {
            DesList[i] = gameObject.transform.GetChild(1).GetChild(i);
        }
        CurDes = DesList[0];
    }

    // Update is called once per frame
    void Update()
    {
        switch(State)
        {
            case 0:
                gameObject.transform.GetChild(0).gameObject.GetComponent<NavMeshAgent>().destination = CurDes.position;
                if (Vector3.Distance(CurDes.position, gameObject.transform.GetChild(0).position) < 2)
                {
                    // With three waypoints the target runs 0, 1, 2 and back to 0, advancing each
                    // time the agent comes within 2 units.
                    if (CurDesNum + 1 < DesList.Length)
                    {
                        CurDesNum += 1;
                        CurDes = DesList[CurDesNum];
                    }
                    else
                    {
                        CurDesNum = 0;
                        CurDes = DesList[CurDesNum];
                    }
                }
                if (Input.GetButtonUp("AButt") && Vector3.Distance(Player.transform.position, gameObject.transform.GetChild(0).position) < 10)
                {
                    Player.GetComponent<PlayerControls>().State = 1;
                    State = 1;
                    CurLine = 0;
                    TextDisObj.GetComponent<Text>().text = Lines[CurLine];
                }
                break;
            case 1:
                // Setting the destination to the agent's own position halts it while talking.
                gameObject.transform.GetChild(0).gameObject.GetComponent<NavMeshAgent>().destination = gameObject.transform.GetChild(0).position;
                TextDisObj.GetComponent<Text>().text = Lines[CurLine];
                // The press that opened the dialogue was handled on an earlier frame, so the first
                // line is not skipped.
                if(Input.GetButtonUp("AButt"))
                {
                    if (CurLine < Lines.Length-1)
                    {
                        CurLine += 1;
                    }
                    else
                    {
                        Player.GetComponent<PlayerControls>().State = 0;
                        State = 0;
                        CurLine = 0;
                        if (UseHasHappened)
                        {
                            // Only the key's presence matters to HasHappened, which checks HasKey.
                            PlayerPrefs.SetInt(HappendString, 1);
                        }
                    }
                }
                break;
        }
    }
}
