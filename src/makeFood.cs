/*
 * Spawns a bamboo prefab under Canvas at a random x while PandaClick, on the same GameObject, is
 * in GameStart.
 */
using UnityEngine;

public class makeFood : MonoBehaviour
{
    private GameObject food;
    public float speed;
    public float grade;
    private float time;
    private PandaClick pandaclick;
    void Start()
    {
        pandaclick = transform.GetComponent<PandaClick>();
    }


    void Update()
    {
        if (pandaclick.state == PandaClick.State.GameStart)
        {
            time += Time.deltaTime;
            // The interval is 11 − 3 × speedLevel: 8 s at level 1, 5 s at 2, 2 s at 3; time keeps
            // its value outside GameStart.
            if (time > 11 - 3 * pandaclick.speedLevel)
            {
                food = Instantiate(Resources.Load("Panda/food/bamboo")) as GameObject;
                food.transform.parent = GameObject.Find("Canvas").transform;
                // The int overload of Random.Range gives x from 75 to 1794.
                food.transform.position = new Vector3(Random.Range(75, 1795), 1330, 0);
                time = 0;
            }
        }
    }
}
