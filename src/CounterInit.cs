/*
 * When a collider tagged finger enters this trigger, it sets istrigger on the Counthand found on
 * hand_left_prefab, which freezes that hand's finger animation.
 */
using UnityEngine;

public class CounterInit : MonoBehaviour
{

    Counthand instance;
    void Start()
    {
        instance = GameObject.Find("hand_left_prefab").GetComponent<Counthand>();
    }


    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "finger")
        {
            instance.istrigger = true;
            Debug.Log("111");
        }

    }

}
