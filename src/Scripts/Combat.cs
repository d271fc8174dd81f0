/*
 * Runs a turn-based fight as a per-frame state machine. A confirm press starts the fight, each
 * later press lands a hit, a ten-second attack animation plays, then the enemy strikes back and
 * the loop repeats until enemy health drops below 1. Health is shown on the scrollbars as a
 * fraction of 50, and a win clears the opponent's PlayerPrefs flag and returns to the main world.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Combat : MonoBehaviour
{
    /// <summary>
    /// 0 waits to start, 1 waits for a hit, 2 plays the attack, 3 to 6 run the enemy turn one step
    /// per frame, and 7 ends the fight.
    /// </summary>
    public int CombatState;
    public int PlayerHealth;
    public int EnemyHealth;
    public float STime;
    public float MAlongTime;
    public Scrollbar EHealthDis;
    public Scrollbar PHealthDis;
    public Text TrashTalkDis;
    public GameObject Displayers;
    // Start is called before the first frame update
    void Start()
    {
        PlayerHealth = 50;
        EnemyHealth = 50;
        TrashTalkDis.text = TrashTalker();
        // Bars show health as a fraction of 50, so 30 health gives 0.6.
        EHealthDis.value = EnemyHealth/ 50f;
        PHealthDis.value = PlayerHealth / 50f;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CombatState)
        {
            case 0:
                if (Input.GetButtonUp("AButt") || Input.GetKeyUp(KeyCode.Return))
                {
                    CombatState = 1;
                    Displayers.SetActive(false);
                }
                break;
            case 1:
                // Case 1 first runs on the frame after the release that left case 0, so that press
                // does not also count as a hit.
                if (PlayerAttack() == true)
                {
                    CombatState = 2;
                    // Keeps the attack animation running for ten seconds before the enemy
                    // responds.
                    MAlongTime = Time.time+10;
                    gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>().SetBool("IsAttacking", true);
                }
                break;
            case 2:
                if (Time.time > MAlongTime)
                {
                    // Each hit removes 10 from 50, so the fifth hit leaves 0 and ends the fight.
                    if (EnemyHealth < 1)
                    {
                        CombatState = 7;
                    }
                    else
                    {
                        CombatState = 3;
                    }
                    gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>().SetBool("IsAttacking", false);
                }
                break;
            case 3:
                EHealthDis.value = EnemyHealth / 50f;
                CombatState = 4;
                break;
            case 4:
                EnemyAttack();
                CombatState = 5;
                break;
            case 5:
                PHealthDis.value = PlayerHealth / 50f;
                CombatState = 6;
                break;
            case 6:
                CombatState = 1;
                break;
            case 7:
                //END COMBAT!
                SceneManager.LoadScene("Scenes/MainWorld");
                // The scene load takes effect after this frame, so this write still runs. The 0
                // stored under the opponent's name makes that enemy deactivate itself when the
                // main world starts again.
                PlayerPrefs.SetInt(PlayerPrefs.GetString("Opponent", gameObject.name), 0);
                break;
        }
    }
    public bool PlayerAttack()
    {
        bool TS = false;
        if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("AButt"))
        {
            EnemyHealth-=10;
            TS = true;
        }
        return TS;
    }
    public bool EnemyAttack()
    {
        // Random.Range with ints excludes the upper bound, so each enemy hit costs 5 to 11 health.
        PlayerHealth-= Random.Range(5, 12);

        return false;
    }
    public string TrashTalker()
    {
        string TTString = "Trash talk failed";
        // This picks 0 to 7, and each value has a case, so the fallback text is always replaced.
        int TRandNum = Random.Range(0, 8);
        switch (TRandNum)
        {
            case 0:
                TTString = "I'm going to knock your block off!!!";
                break;
            case 1:
                TTString = "Boxing Champ?  more like boxing chump, Imma end your carrier right here!";
                break;
            case 2:
                TTString = "Ma'am said knock you out!";
                break;
            case 3:
                TTString = "The Plaid Crew will destory you!!!";
                break;
            case 4:
                TTString = "I'll try to go easy on you.";
                break;
            case 5:
                TTString = "Hey pops, ain't it time for your nap?";
                break;
            case 6:
                TTString = "Get cubed!";
                break;
            case 7:
                TTString = "I'd rather being thinking in the box than thinking outside it!";
                break;
        }

        return TTString;
    }
}
