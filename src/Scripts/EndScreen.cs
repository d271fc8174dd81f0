/*
 * Fades in three texts by sampling each alpha curve at the seconds since Start, with the third
 * tinted yellow. After GapTime seconds it returns to the main menu and wipes all saved
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndScreen : MonoBehaviour
{
    public float STime;
    public float GapTime;
    public Text T1;
    public AnimationCurve T1Alpha;
    public Text T2;
    public AnimationCurve T2Alpha;
    public Text T3;
    public AnimationCurve T3Alpha;
    // Start is called before the first frame update
    void Start()
    {
        STime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        T1.color = new Color(1, 1, 1, T1Alpha.Evaluate(Time.time - STime));
        T2.color = new Color(1, 1, 1, T2Alpha.Evaluate(Time.time - STime));
        T3.color = new Color(1, 1, 0, T3Alpha.Evaluate(Time.time - STime));
        if (STime+GapTime < Time.time)
        {
            SceneManager.LoadScene("Scenes/MainMenu");
            // Deleting every key resets enemy flags and saved positions for a fresh game.
            PlayerPrefs.DeleteAll();
        }
    }
}
