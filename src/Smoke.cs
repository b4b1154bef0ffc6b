/*
 * Handles what happens when this ball hits one of three named can objects in a physics-based level
 * game. A "Can" hit only plays a sound and a short-lived effect. A "CanPlus" hit may grant one
 * extra ball, adds a point and updates the best score for the current group of scenes. A "CanBomb"
 * hit pushes nearby rigidbodies through Explosion, removes the can, counts it in "canfall", adds
 * two points and starts nextLevelLoad. All progress lives in PlayerPrefs keys, so counters persist
 * across scene loads and sessions, and nextLevelLoad uses "canfall" to decide when to move on to
 * another scene.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class Smoke : MonoBehaviour
{
    /// <summary>
    /// Effect prefab spawned where a plain "Can" is hit and destroyed one second later;
    /// explosion_bomb and explosion_plus play the same role for the other two can types.
    /// </summary>
    public Transform explosion;
    public Transform explosion_bomb;
    public Transform explosion_plus;
    /// <summary>
    /// click is played for "Can" and "CanPlus" hits and click_explode only for "CanBomb"; both go
    /// through the AudioSource on this object, so one must be attached or GetComponent returns null
    /// there.
    /// </summary>
    public AudioClip click;
    public AudioClip click_explode;
    /// <summary>
    /// Used by Explosion both as the OverlapSphere radius and as the falloff radius of
    /// AddExplosionForce, so this one value sets which bodies are found and how the force fades
    /// with distance.
    /// </summary>
    public float radius = 200.0f;
    /// <summary>
    /// Force handed to AddExplosionForce for every rigidbody that Explosion finds.
    /// </summary>
    public float power = 200.0f;
    /// <summary>
    /// Any value set in the inspector is replaced when nextLevelLoad reaches a matching branch,
    /// since each branch reassigns it from GameObject.Find("Main Light").
    /// </summary>
    public GameObject thelight;

    /// <summary>
    /// The three name checks are separate if statements rather than else-if, but the names differ,
    /// so at most one branch runs per collision; matching is by exact GameObject name, so a can
    /// with any other name matches none.
    /// </summary>
    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
       if (collision.gameObject.name == "Can")
        {
            GetComponent<AudioSource>().PlayOneShot(click);
            Transform instance = (Transform) Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
            // The effect instance is destroyed after one second regardless of how long its
            // particles would run.
            Destroy(instance.gameObject, 1);
        }
      
      //noch ein ball
        if (collision.gameObject.name == "CanPlus")
        {
            
            // "ifgetball" acts as a one-shot gate: the first "CanPlus" hit while it is 0 adds a
            // ball and sets it to 1, and later hits only give points until something else sets it
            // back to 0.
            if (PlayerPrefs.GetInt("ifgetball") == 0)
            {

                PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
                PlayerPrefs.SetInt("ifgetball", 1);
                Debug.Log("Ball added!");
            }
               
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first point on a fresh
            // install yields 1.
            PlayerPrefs.SetInt("points",PlayerPrefs.GetInt("points") + 1 );
            
            // The scene index picks which best-score key is updated: 0 to 14 use "best1", 15 to 28
            // use "best2", and 29 upward use "best3". Example: with points at 6 and best1 at 4 in
            // scene 3, best1 becomes 6; with points at 3 and best1 at 5 it stays 5.
            if (Application.loadedLevel < 15)
            {

                if (PlayerPrefs.GetInt("best1") < PlayerPrefs.GetInt("points"))
                    PlayerPrefs.SetInt("best1", PlayerPrefs.GetInt("points"));
                
            }
            else if (Application.loadedLevel > 14 && Application.loadedLevel < 29)
            {
                
                if (PlayerPrefs.GetInt("best2") < PlayerPrefs.GetInt("points"))
                    PlayerPrefs.SetInt("best2", PlayerPrefs.GetInt("points"));
            }
            else
            {
                // Every scene from 29 on lands here, including scene 32, the last one
                // nextLevelLoad handles.
                if (PlayerPrefs.GetInt("best3") < PlayerPrefs.GetInt("points"))
                    PlayerPrefs.SetInt("best3", PlayerPrefs.GetInt("points"));
            }
                
            GetComponent<AudioSource>().PlayOneShot(click);
            Transform instance = (Transform)Instantiate(explosion_plus, gameObject.transform.position, Quaternion.identity);
            Destroy(instance.gameObject, 1);
        }
      
     if (collision.gameObject.name == "CanBomb")
        {
            GetComponent<AudioSource>().PlayOneShot(click_explode);
            // Explosion runs before the bomb can is destroyed; Unity's Destroy takes effect at the
            // end of the frame, so the can is still present for the overlap query and may receive
            // force as well.
            Explosion();
            Destroy(collision.gameObject);
          // "canfall" counts destroyed bomb cans; nextLevelLoad compares it for equality with the
          // target for the current scene, so a level change happens only on the hit that brings it
          // exactly to that target. Nothing in this file resets it.
          PlayerPrefs.SetInt("canfall", PlayerPrefs.GetInt("canfall") + 1);
          Debug.Log("Can: " + PlayerPrefs.GetInt("canfall"));
          // A bomb hit is worth two points, against one for "CanPlus"; the best-score update below
          // uses the same scene ranges as that branch.
          PlayerPrefs.SetInt("points",PlayerPrefs.GetInt("points") + 2 );
          
          if (Application.loadedLevel < 15)
          {

              if (PlayerPrefs.GetInt("best1") < PlayerPrefs.GetInt("points"))
                  PlayerPrefs.SetInt("best1", PlayerPrefs.GetInt("points"));
                
          }
          else if (Application.loadedLevel > 14 && Application.loadedLevel < 29)
          {
                
              if (PlayerPrefs.GetInt("best2") < PlayerPrefs.GetInt("points"))
                  PlayerPrefs.SetInt("best2", PlayerPrefs.GetInt("points"));
          }
          else
          {
              if (PlayerPrefs.GetInt("best3") < PlayerPrefs.GetInt("points"))
                  PlayerPrefs.SetInt("best3", PlayerPrefs.GetInt("points"));
          }
          


          Transform instance = (Transform)Instantiate(explosion_bomb, gameObject.transform.position, Quaternion.identity);
          // The bomb effect is kept for 2.05 seconds, longer than the one-second lifetime of the
          // other two effects.
          Destroy(instance.gameObject, 2.05f);
          
          // A new coroutine starts on every bomb hit; each run checks only the count at that
          // moment, so only the hit that makes "canfall" equal the target triggers a scene change.
          StartCoroutine(nextLevelLoad());

        }
    }

    //das ist unsere explosion NEIN das ist eine explosion
    public virtual void Explosion()
    {
        // The sphere is centred on the ball's position, not on the bomb can's.
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

        foreach (Collider hit in colliders)
        {
            // Unity's overloaded bool check skips colliders whose objects have been destroyed.
            if (!hit)
                continue;

            // Colliders without a Rigidbody are found but left alone; the last argument, 3.0, is
            // the upwards modifier, which shifts the apparent explosion point so bodies are thrown
            // upward as well as outward.
            if (hit.GetComponent<Rigidbody>())
                hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
        }

    }

    
    
    /// <summary>
    /// Works as a lookup table keyed by the current scene index, each branch naming the "canfall"
    /// value that completes that scene. Example: in scene 2 the fifth bomb can raises "canfall" to
    /// 5, the second branch matches, the light turns green, and three seconds later scene 3 loads.
    /// If no branch matches, the coroutine ends at once with no effect.
    /// </summary>
    public virtual IEnumerator nextLevelLoad()
    {
      
      
      
      if ( Application.loadedLevel == 1 && PlayerPrefs.GetInt("canfall") == 3)
      { 
        // GameObject.Find looks up an active object by name; if the scene has no "Main Light", the
        // next line throws before the wait and load are reached.
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
          // The three-second pause keeps the green light and the bomb effect visible before the
          // scene changes.
          yield return new WaitForSeconds(3);
          Application.LoadLevel(Application.loadedLevel + 1);
          
          // The bonus ball is added after the load call in the same step of the coroutine, so
          // "ballsleft" rises by one for each completed scene.
          PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
          
         



          
        }
      else if ( Application.loadedLevel == 2 && PlayerPrefs.GetInt("canfall") == 5)
      { 
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
       PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1); 
        
          
      }
      else if ( Application.loadedLevel == 3 && PlayerPrefs.GetInt("canfall") == 6)
      { 
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 4 && PlayerPrefs.GetInt("canfall") == 6)
      { thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 5 && PlayerPrefs.GetInt("canfall") == 6)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 6 && PlayerPrefs.GetInt("canfall") == 8)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 7 && PlayerPrefs.GetInt("canfall") == 6)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      } 
      else if ( Application.loadedLevel == 8 && PlayerPrefs.GetInt("canfall") == 7)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 9 && PlayerPrefs.GetInt("canfall") == 9)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 10 && PlayerPrefs.GetInt("canfall") == 9)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 11 && PlayerPrefs.GetInt("canfall") == 3)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 12 && PlayerPrefs.GetInt("canfall") == 4)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 13 && PlayerPrefs.GetInt("canfall") == 7)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 14 && PlayerPrefs.GetInt("canfall") == 9)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        // Scene 14 closes the first group and loads scene 1 instead of 15, so play in this group
        // wraps around rather than continuing into the second group.
        Application.LoadLevel(1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 15 && PlayerPrefs.GetInt("canfall") == 3)
      {
        // Scene 15 starts the second group; hits in scenes 15 through 28 update "best2" in
        // OnCollisionEnter.
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 16 && PlayerPrefs.GetInt("canfall") == 5)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 17 && PlayerPrefs.GetInt("canfall") == 4)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 18 && PlayerPrefs.GetInt("canfall") == 5)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 19 && PlayerPrefs.GetInt("canfall") == 7)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 20 && PlayerPrefs.GetInt("canfall") == 8)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 21 && PlayerPrefs.GetInt("canfall") == 5)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 22 && PlayerPrefs.GetInt("canfall") == 5)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 23 && PlayerPrefs.GetInt("canfall") == 6)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 24 && PlayerPrefs.GetInt("canfall") == 4)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 25 && PlayerPrefs.GetInt("canfall") == 6)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 26 && PlayerPrefs.GetInt("canfall") == 8)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 27 && PlayerPrefs.GetInt("canfall") == 5)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 28 && PlayerPrefs.GetInt("canfall") == 5)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        // Scene 28 ends the second group and returns to scene 15, in the same way scene 14 returns
        // to scene 1.
        Application.LoadLevel(15);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 29 && PlayerPrefs.GetInt("canfall") == 12)
      {
        // Scene 29 needs twelve bomb cans, the largest target before the final scene.
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 30 && PlayerPrefs.GetInt("canfall") == 9)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 31 && PlayerPrefs.GetInt("canfall") == 9)
      {
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
      else if ( Application.loadedLevel == 32 && PlayerPrefs.GetInt("canfall") == 33)
      {
        // The final scene needs "canfall" to reach 33 and then loads scene 0 rather than a
        // following scene.
        thelight = GameObject.Find("Main Light");
        thelight.light.color = Color.green;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(0);
        PlayerPrefs.SetInt("ballsleft", PlayerPrefs.GetInt("ballsleft") + 1);
      }
    }

  /// <summary>
  /// Main has an empty body and is not called from this file.
  /// </summary>
  public virtual void Main()
    {
    }
}
