using UnityEngine;

/// <summary>
/// Ends the run when this vehicle hits an object tagged "rock".
/// </summary>
public class onBoard : MonoBehaviour
{

    public GameObject[] onBoardAll;
    public int count;

    // Use this for initialization
    void Start()
    {
        count = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void addOnBoard()
    {
        // Counts calls only. Start resets it to 0 for each scene instance.
        count++;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "rock")
        {
            GamePlayManager.isOver = true;
            // Needs an RCCCarControllerV2 on the same object, otherwise GetComponent returns null
            // and this line throws.
            this.GetComponent<RCCCarControllerV2>().canControl = false;
        }
    }

} // class onBoard
