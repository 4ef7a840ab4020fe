/*
 * Moves the player bird, leaves a trail of gas puffs behind it, and handles what it hits: walls,
 * candies, spikes and death zones. Each call to FixedUpdatePosition first emits a puff and then
 * moves the Rigidbody2D by a horizontal speed and a vertical value, adddown. Jump resets adddown
 * and every movement step lowers it. Hitting a wall turns the bird around and hands scoring,
 * candy, background colour and spike side to the game manager. A fatal hit sets islive false,
 * swaps the live and dead children and spins the bird, then asks for a real or a revivable game
 * over. SetPosition restores the live state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actor : MonoBehaviour
{
    /// <summary>
    /// Lowered by one in both death coroutines when AddScoreCheck returns true.
    /// </summary>
    public int actorScore;

    [Range(0, 0.1f)]
    public float createtime = 0.03f;
    [Range(-8, 8)]
    public float movespeed = 5;
    [Range(-15, 15)]
    public float jumpHigh = 2;

    [Range(-1, 1)]
    public float downspeed = 1;

    /// <summary>
    /// Rotation captured at the moment of death; ResetRot() puts it back after the spin.
    /// </summary>
    Quaternion deaddir;

    private Rigidbody2D Rigidbody2D
    {
        get { return this.gameObject.GetComponent<Rigidbody2D>(); }
    }
    private Animator animator
    {
        // Looked up under the child "Actorlife" on every access. If that child is absent, Find
        // returns null and the access throws.
        get { return transform.Find("Actorlife").GetComponent<Animator>(); }
    }

    public GameObject LifeBrid
    {
        get { return transform.Find("Actorlife").gameObject; }
    }
    GameObject DeadBrid
    {
        get { return transform.Find("Actordead").gameObject; }
    }
    GameObject GosBrid
    {
        // Template object that ReleaseGas clones for each trail puff.
        get { return transform.Find("Tailgas").gameObject; }
    }

    /// <summary>
    /// Chooses the movement branch, gates trail emission and decides which trigger handling runs.
    /// </summary>
    public bool islive;
    bool playdead;
    float passtime;

    /// <summary>
    /// Vertical speed in units per second: set to jumpHigh by Jump and decreased by downspeed every
    /// step.
    /// </summary>
    public float adddown;

    /// <summary>
    /// Per-frame displacement that a dead bird moves against each step.
    /// </summary>
    Vector3 dirdead;
    /// <summary>
    /// Position at the end of the last frame, written in LateUpdate.
    /// </summary>
    Vector3 lastpos;

    /// <summary>
    /// Set by UseSkin from the skin's configuration and passed to every new puff.
    /// </summary>
    public Color gosColor;

    void Awake()
    {
        // Reads AudioController.Instance, so that object's Awake must already have run.
        AudioController.Instance.OpenMusic();
        SetPosition();
    }

    public void FixedUpdatePosition()
    {
        // The puff is emitted before the move, so it spawns at the template's position from the
        // previous step.
        ReleaseGas();
        GoLeftAndRightAndDown(Time.deltaTime);
    }

    void GoLeftAndRightAndDown(float time)
    {
        if (islive)
        {
            // Example: movespeed 5, adddown 2 and time 0.02 move the bird by (0.1, 0.04).
            Vector3 temppos = transform.position + new Vector3(movespeed, adddown, 0) * time;
            Rigidbody2D.MovePosition(temppos);
            adddown -= downspeed;
        }
        else
        {
            // When dead, the horizontal move does not use movespeed. The bird moves against
            // dirdead by a full step's worth (not scaled by time) while still falling. If it last
            // moved 0.09 right per frame, dirdead is 0.06 and it now drifts 0.06 left each step.
            Vector3 temppos = transform.position - dirdead + new Vector3(0, adddown, 0) * time;
            Rigidbody2D.MovePosition(temppos);
            adddown -= downspeed;
        }
    }

    //飞行控制
    public void Jump()
    {
        if (Rigidbody2D != null)
        {
            AudioController.Instance.PlayVoice(GameConst.JumpVoice);
            Fly();
            // Clears physics velocity, and resetting adddown discards any fall speed already built
            // up, so every tap gives the same lift.
            Rigidbody2D.velocity = Vector3.zero;
            adddown = jumpHigh;
        }
    }

    public void Fly()
    {
        // The string overload is needed: StopCoroutine by name only stops coroutines started by
        // name. Re-tapping therefore restarts the flap from its first frame.
        StopCoroutine("PlayFlyAuto");
        StartCoroutine("PlayFlyAuto");
    }

    IEnumerator PlayFlyAuto()
    {
        // Plays BridFly1 for 0.18 s, then switches to "empty" and freezes the animator at speed 0.
        animator.speed = 1;
        animator.Play("BridFly1");
        yield return new WaitForSeconds(0.18f);
        animator.Play("empty");

        animator.speed = 0;
    }

    //拖尾控制
    void ReleaseGas()
    {
        if (islive)
        {
            if (passtime < createtime)
            {
                passtime += 0.008f;
            }
            else
            {
                passtime = 0;
                // Instantiate without a parent leaves the puff unparented, so it stays where it
                // spawned while the bird moves on. Its colour is set before it is activated.
                GameObject ggorainbow = Instantiate(GosBrid);
                ggorainbow.transform.position =GosBrid.transform.position ;
                Gos gos = ggorainbow.GetComponent<Gos>();
                gos.Init(gosColor);
                ggorainbow.SetActive(true);
            }
        }
    }

 
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (islive)
        {
            // Matching is by substring of the collider's name, checked in this order. A name
            // containing both "Wall" and "Dead" takes the wall branch.
            if (collider.gameObject.name.Contains("Wall"))
            {
                Sington<SceneController>.Instance.gameManager.AddScore();
                Sington<SceneController>.Instance.gameManager.CreateSweet();
                // The same returned value goes to GameInterChange and SetSprike, so the background
                // and the spikes use the same colour index.
                int colorrgb = Sington<SceneController>.Instance.gameManager.ChangeBgColor();
                Sington<SceneController>.Instance.gameManager.GameInterChange(colorrgb);
                movespeed = -movespeed;
                // This reads the quaternion's y component, not an Euler angle. It is 0 when
                // unrotated and 1 after Euler(0,180,0), so facing toggles between the two.
                if (transform.rotation.y == 0)
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    Sington<SceneController>.Instance.gameManager.SetSprike(SpikeDir.Left,colorrgb);
                }
                else
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    Sington<SceneController>.Instance.gameManager.SetSprike(SpikeDir.Right,colorrgb);
                }
                AudioController.Instance.PlayVoice(GameConst.PengVoice);
            }
            else if (collider.gameObject.name.Contains("Dead"))
            {
                int scorce = Sington<SceneController>.Instance.gameManager.GetActorScore();
                int myscore = Sington<SceneController>.Instance.gameManager.GetPlayerScore();
                // Real death happens only if either score has reached 3. For example, an actor
                // score of 2 and a player score of 1 go to the revivable path.
                if (scorce >= 3 || myscore >= 3)
                {
                    StartCoroutine(Dead());
                }
                else
                {
                    StartCoroutine(DeadCaneRelife());
                }
            }
            else if (collider.gameObject.name.Contains("Sweet"))
            {
                AudioController.Instance.PlayVoice(GameConst.CandyVoice);
                // Adds one to the stored candy count, removes the candy and spawns the "Jiayi" UI
                // prefab at the bird's position.
                GameDate.Instance.SetAweetScore();
                Destroy(collider.gameObject);
                GameObject exEffects = ResourceController.ResourcesPrefab(GameConst.PathUi, "Jiayi");
                exEffects.transform.position = transform.position;
            }
            else if (collider.gameObject.name.Contains("spike"))
            {
                // Same rule as the Dead branch.
                int scorce = Sington<SceneController>.Instance.gameManager.GetActorScore();
                int myscore = Sington<SceneController>.Instance.gameManager.GetPlayerScore();
                if (scorce >= 3 || myscore >= 3)
                {
                    StartCoroutine(Dead());
                }
                else
                {
                    StartCoroutine(DeadCaneRelife());
                }
            }
        }
        else
        {
            // While dead, every non-candy hit recomputes dirdead from the last frame's movement.
            // With one step per frame, the drift reverses and shrinks to about two thirds on each
            // hit.
            if (!collider.gameObject.name.Contains("Sweet"))
            {
				
                SumDirection();
            }
        }
    }

    void LateUpdate()
    {
        // Recorded after all movement in the frame, so SumDirection sees exactly one frame's
        // displacement.
        lastpos = transform.position;
    }

    void SumDirection()
    {
        // Example: moving from x 1.0 to 1.3 gives dirdead x 0.2.
        dirdead = (transform.position - lastpos) / 3 * 2;
    }

    /// <summary>
    /// Identical to DeadCaneRelife except for the final game-manager call.
    /// </summary>
    IEnumerator Dead()
    {
        passtimedead = 0;
        islive = false;
        playdead = true;
        LifeBrid.SetActive(false);
        DeadBrid.SetActive(true);
        deaddir = transform.rotation;
        SumDirection();

        if (Sington<SceneController>.Instance.gameManager.AddScoreCheck())
        {
            actorScore--;
        }
        // StopMusic only sets the volume to 0. Awake's OpenMusic brings the sound back.
        AudioController.Instance.StopMusic();
        AudioController.Instance.PlayVoice(GameConst.DeathVoice);
        // Rotates 100 degrees about Z every frame for 0.5 s of game time, about 3000 degrees at 60
        // fps.
        while (passtimedead < 0.5f)
        {
            passtimedead += Time.deltaTime;
            transform.Rotate(Vector3.forward, 100);
            yield return null;
        }
        Sington<SceneController>.Instance.gameManager.GameOverScene();
    }
   
    //复活
    IEnumerator DeadCaneRelife()
    {
        passtimedead = 0;
        islive = false;
        playdead = true;
        LifeBrid.SetActive(false);
        DeadBrid.SetActive(true);
        deaddir = transform.rotation;
        SumDirection();
		
        if (Sington<SceneController>.Instance.gameManager.AddScoreCheck())
        {
            actorScore--;
        }
        AudioController.Instance.StopMusic();
        AudioController.Instance.PlayVoice(GameConst.DeathVoice);
        while (passtimedead < 0.5f)
        {
            passtimedead += Time.deltaTime;
            transform.Rotate(Vector3.forward, 100);
            yield return null;
        }
        // Hands over to the revivable ending instead of GameOverScene.
        Sington<SceneController>.Instance.gameManager.GameOverFake();
    }

    float passtimedead;

    public void DestoryBrid()
    {
        Destroy(this.gameObject);
    }

    public void HideBrid()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowBrid()
    {
        this.gameObject.SetActive(true);
    }

    public void ResetFir(float sp)
    {
        // Changes only the speed; facing is set separately through ResetRot.
        movespeed = sp;
    }

    public void ResetDow(float sp)
    {
        adddown = sp;
    }

    public void ResetRot()
    {
        transform.rotation = deaddir;
    }

    public void ResetRot(Vector3 ro)
    {
        transform.rotation = Quaternion.Euler(ro);
    }

    /// <summary>
    /// Restores the live state without moving the transform. adddown and dirdead keep their values.
    /// </summary>
    public void SetPosition()
    {
        islive = true;
        playdead = false;
        LifeBrid.SetActive(true);
        DeadBrid.SetActive(false);
    }
}
