/*
 * Walks a small enemy forward until x passes -2.25, then sets animator state 3. Bullet triggers
 * add 100 to the cannon's score and take 1 life, or 2 for bullet2, clamped at 0. death may leave
 * an addPower pickup before destroying the enemy; attack passes attackpower to the cannon's
 * ChangeMaterial.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed = 0.2f;
    public float life = 5;
    private bool isHit;
    public int attackpower;
    Animator enemyAnimator;
    fire connon_fire;
    private int makePowerRange;
	void Start ()
    {
        enemyAnimator = GetComponent<Animator>();
        connon_fire = GameObject.Find("Connon").GetComponent<fire>();
        // Integer Random.Range excludes 5, giving 1 to 4, so death drops a pickup one time in
        // four.
        makePowerRange = Random.Range(1, 5);
        Debug.Log(makePowerRange);
	}

    void Update()
    {
        // The death trigger is set again every frame while life stays 0.
        if (life <= 0)
        {
            enemyAnimator.SetTrigger("death");
        }
        if (transform.position.x < -2.25f)
        {
            enemyAnimator.SetInteger("controll", 3);
        }
        else
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "bullet")
        {
            // This is a substring test, so instantiated clones named bullet2(Clone) also match.
            if (other.transform.name.Contains("bullet2"))
            {
                Debug.Log("高倍");
                connon_fire.score += 100;
                enemyAnimator.SetTrigger("hit1");
                life -=2;
                // Life does not go below 0.
                if (life < 0)
                {
                    life = 0;
                }

            }
            else
            {
                connon_fire.score += 100;
                enemyAnimator.SetTrigger("hit1");
                life--;
                if (life < 0)
                {
                    life = 0;
                }
            }
        }
    }

    void death()
    {
        if (makePowerRange == 1)
        {
            GameObject addPower = (GameObject)Instantiate(Resources.Load("shell/addPower"));
            addPower.transform.position = transform.position;
            Debug.Log("能力准备好");
        }
        Destroy(this.gameObject);
    }

    void attack()
    {
        connon_fire.ChangeMaterial(attackpower);
        
    }
}
