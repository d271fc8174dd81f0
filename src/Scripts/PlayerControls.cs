/*
 * Moves the player with a CharacterController while State is 0. While State is 1, which NPCLogic
 * sets during dialogue, it holds the player still and shows the talking marker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PlayerControls : MonoBehaviour
{
    public CharacterController PControl;
    public Vector3 Dirs;
    public float MoveX;
    public float MoveY;
    public float RotX;
    public int State;
    public GameObject TalkingLoc;
    public bool IsInMainArea;

    // Start is called before the first frame update
    void Start()
    {
        PControl = gameObject.GetComponent<CharacterController>();
        Debug.Log(SceneManager.GetActiveScene().name);
        // Restores the rounded position saved before a battle or scene change, but only in scenes
        // flagged as the main area.
        if (PlayerPrefs.HasKey("XLoc") && (IsInMainArea==true))
        {
            float XLoc = PlayerPrefs.GetInt("XLoc", 0);
            float YLoc = PlayerPrefs.GetInt("YLoc", 0);
            float ZLoc = PlayerPrefs.GetInt("ZLoc", 0);
            transform.position = new Vector3(XLoc, YLoc, ZLoc);
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (State)
        {
            case 0:
                TalkingLoc.SetActive(false);
                MoveX = Input.GetAxis("MoveX");
                MoveY = Input.GetAxis("MoveY");
                // The fixed -1 on the vertical axis keeps pushing the controller down, and all
                // three axes scale to 20 units per second.
                Dirs = new Vector3(MoveX, -1, MoveY) * 20;
                transform.Rotate(0, Input.GetAxis("RotX") * 50 * Time.deltaTime, 0);
                // Converts from local to world space so stick input follows the player's current
                // facing.
                Dirs = transform.TransformDirection(Dirs);
                PControl.Move(Dirs * Time.deltaTime);
                break;
            case 1:
                TalkingLoc.SetActive(true);
                break;
        }
    }
}
