/*
 * Runs a whack-a-mole round driven by finger readings. Start picks a first mole among this
 * object's children and parents the hammer to it. Then, every frame, Check reads finger values
 * from the Android activity and compares their average against 110. Other components set the
 * shared flags canchoose, canmove and StopCheck, and this class clears them. Choose picks the next
 * mole, and WaitChuiZiUp hides the hammer and re-attaches it to the current mole after a short
 * delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChooseMouse : MonoBehaviour {
	
	private Animator _anim;
	internal Animator _animChuizi;
	private bool touch_possible;
	public AudioClip[] audios;
	
	private Mole_Manager mm;
	private bool BedMole;
	private GameObject choose;
	
	private GameObject gameManager;
	public GameObject Chuizi;

	public bool canmove = true;

	private string[] fingerAngle;
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.Find ("GameManager");
		
		mm = FindObjectOfType<Mole_Manager>();
		_animChuizi = Chuizi.GetComponent<Animator>();
		
		Choose();
		
		// Choose must run first, since it sets choose, the mole the hammer is parented to.
		Chuizi.transform.parent = choose.transform;
		Chuizi.transform.localPosition = new Vector3(0.622f,0.446f,-0.001f);
	}
	
	// Update is called once per frame
	private float time;
	void Update () 
	{
		Check ();
	}
	
	IEnumerator WaitNextMouse()
	{
		yield return new WaitForSeconds(1f);
		Choose();
	}

	IEnumerator WaitChui()
	{
		yield return new WaitForSeconds(0.15f);
		SpriteRenderer ChuiZiRender = Chuizi.GetComponent<SpriteRenderer>();
		ChuiZiRender.enabled = true;
		
		Chuizi.transform.parent = choose.transform;
		Chuizi.transform.localPosition = new Vector3(0.622f,0.446f,-0.001f);

		canmove = false;
	}
	public bool canchoose;
	private float displacement;
	private float catchtime;
	public bool StopCheck;
	public Text ErrorTip;

	public Text DataTip;
	void Check()
	{
		try
		{
		// These Android calls run every frame; any failure, such as a short array or an unparsable
		// entry, lands in the catch and shows its message in ErrorTip.
		var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var entity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		fingerAngle = entity.Call<string[]>("getFingerArray");
		
		// Averages entries 1 to 4 and leaves entry 0 out; for example 100, 120, 110 and 130 give
		// 115, which is above the 110 threshold.
		displacement = (float.Parse(fingerAngle[1])+float.Parse(fingerAngle[2])+float.Parse(fingerAngle[3])+float.Parse(fingerAngle[4]))/4;
		DataTip.text = displacement.ToString();
		ErrorTip.text = "good";
		if(!StopCheck)
		{
			if(canchoose)
			{
				// A reading below 110 re-arms the hammer: clearing canchoose lets the next reading
				// above 110 count as a hit.
				if(canmove && displacement < 110)
				{
					canchoose = false;
					_animChuizi.SetBool("Hit",false);
				}
			}
			else if(displacement > 110)
			{
				_animChuizi.SetBool("Hit",true);
				
				_anim.SetTrigger("Touch");
				
				// Played as a one-shot, so the voice clip set below does not cut the hit sound.
				choose.GetComponent<AudioSource>().PlayOneShot(audios[1]);
				
				// Random.Range with ints excludes the upper bound, so this picks clip 2 to 5 and
				// audios needs at least six entries.
				int Sound_Number = Random.Range(2,6);
				choose.GetComponent<AudioSource>().clip = audios[Sound_Number];
				choose.GetComponent<AudioSource>().Play();
				if(mm != null)
				{
					mm.CatchCount_Up(BedMole);
				}
			}
		}
		}
		catch(System.Exception ex)
		{
			ErrorTip.text = ex.Message;
		}
	}
	
	public void WaitChuiZiUp()
	{
		SpriteRenderer ChuiZiRender = Chuizi.GetComponent<SpriteRenderer>();
		ChuiZiRender.enabled = false;
		StartCoroutine(WaitChui ());
	}
	
	private int Ajust;
	public void Choose()
	{
		// Yields 0 to 13, and a repeat of the last pick is bumped by one, so 13 twice becomes 14
		// and the parent needs at least 15 children; Ajust starts at 0, so a first roll of 0
		// becomes 1.
		int Choose_Number = Random.Range(0,14);
		
		if(Ajust == Choose_Number)
		{
			Choose_Number++;
		}
		Ajust = Choose_Number;
		
		choose = transform.GetChild(Choose_Number).gameObject;
		_anim = choose.GetComponent<Animator>();
		// Children 0 to 4 are normal moles and higher indexes are flagged BedMole, which is passed
		// on to the catch count.
		if(Choose_Number > 4)
		{
			BedMole = true;
			_anim.SetBool("BedMole",true);
		}
		else
		{
			BedMole = false;
			_anim.SetBool("BedMole",false);
		}
		
		_anim.SetTrigger("Open");
		
		// Re-enables the hit check that Mole_Touch.Close turns off.
		StopCheck = false;
	}
	
	public void OnMouseDown()
	{
		if(touch_possible)
		{
			_anim.SetTrigger("Touch");
			touch_possible = false;
			
			GetComponent<AudioSource>().clip = audios[1];
			GetComponent<AudioSource>().Play();
			if(mm != null)
			{
				mm.CatchCount_Up(BedMole);
			}
		}
	}
	
}
