/*
 * Turns mouse holds into thrown balls and keeps the HUD in step with values stored in PlayerPrefs.
 * Each frame Update rereads best score, points and the shared "ballsleft" count, so changes made
 * to those keys elsewhere show at once. Pressing stores the start time in chargeTime, holding
 * grows the power bar, and releasing fires toward the point under the cursor. The last ball uses
 * the second projectile and starts slowMotion.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ThrowShots : MonoBehaviour {
	 public Rigidbody projectile;
	 public float chargeTime = -1;
	 public Ray ray;
	 public Vector3 target;
	 public Vector3 direction;
	 public int level;
	 public TextMesh levelText;
	 public int balls_left;
	 public TextMesh ballsText;
	 public int powerbar=1;
	 public GameObject powerCube;
	 public Rigidbody projectile2;
	 public TextMesh pointsText;
	
	 public void Update ()
	{
		// The scene index picks the key: 0–14 use best1, 15–28 use best2, and 29 and up use best3.
		if(Application.loadedLevel<15) levelText.text="best: "+PlayerPrefs.GetInt("best1");
		else if(Application.loadedLevel>14 && Application.loadedLevel<29) levelText.text="best: "+PlayerPrefs.GetInt("best2");
		else levelText.text="best: "+PlayerPrefs.GetInt("best3");
		
		pointsText.text="points: "+PlayerPrefs.GetInt("points").ToString();
		balls_left=PlayerPrefs.GetInt("ballsleft");
		ballsText.text="balls: "+balls_left.ToString();
		int lifeTime = 25;
		if( Input.GetMouseButtonDown(0) && balls_left>0 )
			chargeTime = Time.time;
		
		if( Input.GetMouseButton(0) && PlayerPrefs.GetInt("ballsleft") != 0)
		{
			powerbar+=1;
			powerCube.transform.localScale=new Vector3(powerbar+1,1,0.15f);
		}
		// chargeTime goes back to -1 inside this block, so a throw that drops the count from 2 to
		// 1 does not also fire the last-ball block below in the same frame.
		if(!Input.GetMouseButton(0) && chargeTime!=-1 && balls_left>1)
		{ 
			powerbar=0; 
				// Speed grows with hold time: a 0.5 s hold gives 5 + 10 * 0.5 = 10.
				float velocity = 5 + 10 * (Time.time - chargeTime);
		
				ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		
				RaycastHit hit1;
				if(Physics.Raycast(ray, out hit1))
					target = hit1.point;
				else
					target = ray.origin + ray.direction * 100;
		
				direction = target - transform.position;
				// Raising the aim by 4 units lobs the ball above the cursor point.
				direction.y += 4;
				Rigidbody instance = (Rigidbody)Instantiate( projectile, ray.origin + ray.direction * 1, Quaternion.FromToRotation(Vector3.forward, direction) );
				instance.velocity = direction.normalized * velocity;
				Destroy(instance, lifeTime);

				chargeTime = -1;
				balls_left-=1;
				PlayerPrefs.SetInt("ballsleft",balls_left);
		}
		
		if(!Input.GetMouseButton(0) && chargeTime!=-1 && balls_left==1)
		{ 
			powerbar=0; 
				float velocity1 = 5 + 10 * (Time.time - chargeTime);
		
				ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		
				RaycastHit hit2;
				if(Physics.Raycast(ray, out hit2))
					target = hit2.point;
				else
					target = ray.origin + ray.direction * 100;
		
				direction = target - transform.position;
				direction.y += 4;
				Rigidbody instance2 = (Rigidbody)Instantiate( projectile2, ray.origin + ray.direction * 1, Quaternion.FromToRotation(Vector3.forward, direction) );
				instance2.velocity = direction.normalized * velocity1;
				Destroy(instance2, lifeTime);

				chargeTime = -1;
				balls_left-=1;
				PlayerPrefs.SetInt("ballsleft",balls_left);
				
				StartCoroutine(slowMotion());
		}

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Time.timeScale = 1;
		 	Time.fixedDeltaTime = 0.02f;
			Application.LoadLevel (0);
			PlayerPrefs.SetInt("ballsleft",5);
		}
	}
	
	public void Start()
	{
		PlayerPrefs.SetInt("canfall",0); //paper planes cannot fall from ceiling at start
		PlayerPrefs.SetInt("ifgetball",0);
	}
	
	public IEnumerator slowMotion()
	{
		yield return new WaitForSeconds(0.5f); //wait till ball goes out of hand
		Time.timeScale = 0.3f;
		// The fixed step is scaled with timeScale (0.02 * 0.3 = 0.006), so physics keeps stepping
		// as often per real second.
		Time.fixedDeltaTime = 0.006f;
		// WaitForSeconds counts scaled time, so at 0.3 this wait lasts about 3.3 real seconds.
		yield return new WaitForSeconds(1);
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
	}
}
