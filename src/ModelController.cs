/*
 * Runs the key-tapping game. Start caches five finger Animators from the children of "hand_r" and
 * spawns five blocks, one in each row 0–4, each in a random column. Each frame, Check reads the
 * first child of "BlackBlocks"; if the key for that block's column is pressed (A, S, D, F, G for
 * columns 0–4), it starts that finger's animation, shows the matching child of "green" and calls
 * Select. Select increments DataSave.Score, moves every block down, destroys blocks that reach row
 * -1 and spawns a new block in row 4. Half a second later, the isRotate timer clears all five
 * animator flags and hides every object tagged "green".
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ModelController : MonoBehaviour {

    ArrayList blocks;
    public GameObject BlackBlock;
    public int Value1;

    /// <summary>
    /// This Score property reads this private field, which is separate from DataSave.Score, the
    /// value Select increments.
    /// </summary>
    private static int score = 0;

    public Text scoreText;
    public Text timeText;

    GameObject finger;

    float fingerZ;

    bool isRotate;
    bool isLoad;

    /// <summary>
    /// The order matches the children 0–4 of "hand_r" and the animator bool names index1 to index5.
    /// </summary>
    Animator index1Animator, index2Animator, index3Animator, index4Animator, index5Animator;

    /// <summary>
    /// Counts seconds since the press that set isRotate; it is zeroed only when the half-second
    /// reset runs.
    /// </summary>
    float time1;

    float time = 15.0f;

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }

    void Start()
    {
        index1Animator = GameObject.Find("hand_r").transform.GetChild(0).GetComponent<Animator>();
        index2Animator = GameObject.Find("hand_r").transform.GetChild(1).GetComponent<Animator>();
        index3Animator = GameObject.Find("hand_r").transform.GetChild(2).GetComponent<Animator>();
        index4Animator = GameObject.Find("hand_r").transform.GetChild(3).GetComponent<Animator>();
        index5Animator = GameObject.Find("hand_r").transform.GetChild(4).GetComponent<Animator>();
        blocks = new ArrayList();
        // Random.Range with int arguments excludes the upper bound, so each column is 0–4,
        // matching the five cases in Check.
        for (int i = 0; i < 5; i++)
        {
            float rand = UnityEngine.Random.Range(0.0f, 1.0f);
            GameObject obj = Instantiate(BlackBlock);
            obj.transform.parent = this.transform;
            Block1 block = obj.GetComponent<Block1>();
            int column = UnityEngine.Random.Range(0, 5);
            block.SetPosition(column, i);
            blocks.Add(block);
        }

    }
    void Update()
    {
        Check();

    }

    /// <summary>
    /// Does the same as one iteration of the loop in Start, but for the given row.
    /// </summary>
    void AddBlock(int rowInedx)
    {
        float rand = UnityEngine.Random.Range(0.0f, 1.0f);
        GameObject obj = Instantiate(BlackBlock);
        obj.transform.parent = this.transform;
        Block1 block = obj.GetComponent<Block1>();
        int column = UnityEngine.Random.Range(0, 5);
        block.SetPosition(column, rowInedx);
        blocks.Add(block);
    }

    public void Select(Block1 block)
    {
        DataSave.Score++;

        // After RemoveAt, the later items shift down one place, so i-- makes the loop revisit the
        // same index instead of skipping the next block.
        for (int i = 0; i < blocks.Count; i++)
        {

            Block1 rowblock = (Block1)blocks[i];
            rowblock.MoveDown();
            if (rowblock.rowIndex == -1)
            {
                blocks.RemoveAt(i);
                Destroy(rowblock.gameObject);
                i--;
            }
        }
        AddBlock(4);
    }

    void Check()
    {
        // The block is taken by its hierarchy position, not from the blocks list, so the first
        // child of "BlackBlocks" decides which key is expected.
        Block1 block = GameObject.Find("BlackBlocks").transform.GetChild(0).GetComponent<Block1>();

        if (isRotate)
        {
            time1 += Time.deltaTime;
            // A second press within the half second does not restart time1, so if A is pressed and
            // then S 0.3 s later, both flags clear 0.5 s after the A press.
            if (time1 > 0.5f)
            {
                index1Animator.SetBool("index1", false);
                index2Animator.SetBool("index2", false);
                index3Animator.SetBool("index3", false);
                index4Animator.SetBool("index4", false);
                index5Animator.SetBool("index5", false);

                GameObject[] greenobjs = GameObject.FindGameObjectsWithTag("green");
                foreach (GameObject item in greenobjs)
                {
                    item.SetActive(false);
                }

                time1 = 0;
                isRotate = false;
            }
        }





        // Only the key for the current block's column is read; other keys pressed in the same
        // frame are ignored and do not count.
        switch (block.columnIndex)
        {
            case 0:
                if (Input.GetKeyDown(KeyCode.A))
                {
                    finger = GameObject.Find("hand_r").transform.GetChild(0).gameObject;
                    fingerZ = finger.transform.eulerAngles.z;
                    index1Animator.SetBool("index1", true);
                    GameObject.Find("green").transform.GetChild(0).gameObject.SetActive(true);
                    isRotate = true;

                    Select(block);

                }
                break;
            case 1:
                if (Input.GetKeyDown(KeyCode.S))
                {
                    finger = GameObject.Find("hand_r").transform.GetChild(1).gameObject;
                    fingerZ = finger.transform.eulerAngles.z;
                    index2Animator.SetBool("index2", true);
                    GameObject.Find("green").transform.GetChild(1).gameObject.SetActive(true);
                    isRotate = true;
                    Select(block);

                }
                break;
            case 2:
                if (Input.GetKeyDown(KeyCode.D))
                {

                    finger = GameObject.Find("hand_r").transform.GetChild(2).gameObject;
                    fingerZ = finger.transform.eulerAngles.z;
                    index3Animator.SetBool("index3", true);
                    GameObject.Find("green").transform.GetChild(2).gameObject.SetActive(true);
                    isRotate = true;

                    Select(block);
                }
                break;
            case 3:
                if (Input.GetKeyDown(KeyCode.F))
                {
                    finger = GameObject.Find("hand_r").transform.GetChild(3).gameObject;
                    fingerZ = finger.transform.eulerAngles.z;
                    index4Animator.SetBool("index4", true);
                    GameObject.Find("green").transform.GetChild(3).gameObject.SetActive(true);
                    isRotate = true;

                    Select(block);


                }
                break;
            case 4:
                if (Input.GetKeyDown(KeyCode.G))
                {
                    finger = GameObject.Find("hand_r").transform.GetChild(4).gameObject;
                    fingerZ = finger.transform.eulerAngles.z;
                    index5Animator.SetBool("index5", true);
                    GameObject.Find("green").transform.GetChild(4).gameObject.SetActive(true);
                    isRotate = true;
                    Select(block);


                }
                break;
        }
    }

    /// <summary>
    /// Move is never called.
    /// </summary>
    void Move()
    {
        bool isUp = true;
        bool isDown = false;

        if (isUp)
        {
            // Rotates the finger by one degree about its local forward axis on each call.
            finger.transform.Rotate(Vector3.forward * 1);
            if (transform.eulerAngles.z - fingerZ >= 20)
            {
                isDown = true;
                isUp = false;
            }
        }
        if (isDown)
        {
            Debug.Log("123455667");
          finger.transform.Rotate(Vector3.forward * -1);
            if (this.transform.eulerAngles.z <= fingerZ)
            {
                isDown = false;
            }
        }
    }
}
