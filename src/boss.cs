/*
 * Boss with the same walk and animator states as Enemy, but every bullet takes exactly 1 life and
 * adds 100 score. Its death shows the cannon's win result before destroying the boss; attack
 * forwards attackpower to ChangeMaterial.
 */
using UnityEngine;

public class boss : MonoBehaviour
{
    public float speed = 0.2f;
    public float life = 5;
    private bool isHit;
    public int attackpower;
    Animator enemyAnimator;
    fire connon_fire;
	void Start ()
    {
        enemyAnimator = GetComponent<Animator>();
        connon_fire = GameObject.Find("Connon").GetComponent<fire>();
	}

    void Update()
    {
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

            connon_fire.score += 100;
            enemyAnimator.SetTrigger("hit1");
            life--;
            // Clamped at 0, so extra hits don't push life further down.
            if (life < 0)
            {
                life = 0;
            }
            Debug.Log(life + "**");
        }
    }

    void death()
    {
        connon_fire.showresult(true);
        Destroy(this.gameObject);
    }

    void attack()
    {
        connon_fire.ChangeMaterial(attackpower);
        
    }
}
