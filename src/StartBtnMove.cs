/*
 * Each frame logs "start"; pressing Space loads the PianoTest scene and zeroes DataSave.Score.
 */
using UnityEngine;

public class StartBtnMove : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        Debug.Log("start");
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Application.LoadLevel("PianoTest");
            DataSave.Score = 0;
        }
    }
}
