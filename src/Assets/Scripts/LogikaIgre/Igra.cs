using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Runs the swing. Each click shoots the rope to a freshly placed target and hangs the player from
/// it by a hinge; releasing the button lets go, and the player falls.
/// </summary>
public class Igra : MonoBehaviour {
	public static int brojPokretanja = 0;

    private Transform handL;		// the hands of the player, the rope will be attached to the hand he was snaging.
    private Transform handR;		// hold empty space the player was snaging, until he will snag with the next hand.
    private Vector3 hand;
    private Transform teddyRoot;
    private Transform rope;
    private Transform target;       // current target
	private Transform target1;
	private Transform target2;
	private Transform col_head;
	private Transform col_hips;
	private Transform head;
	private Transform hips;
	private Transform PET;
    private float ropeShootSpeed = 500f; // Speed of extending the rope when the player is snaging the target
    private float minRopeScale = 15f;   // Minimal vertical size of the ropebar shown to give the ilusion of always connected rope
    private float ropeShortenSpeed = 25f; // Speed of retracting the ropebar
	private Vector3 anchor = Vector3.zero;   // Player anchor position on the ropebar
	private Vector3 LastVelocity;
	private float LastAnimSpeed;
	private Vector3 dir = Vector3.zero;      // Direction of the target
	private float angle;        // curent rotation of teddy
	private HingeJoint2D hinge; // "joint" connecting the player with the ropebar
	private float swapHandsTime = 1.1f; // time of hands switching, used as double duty timer also for anim stats
	private bool bStart = false;        // controll the start of player swinging. Intitaly, click to stich onto the last target, the second click initiate swinging.
	private bool bFalling = false;      // When releasing the rope it will take some time for teddy to fall - this delay is controlled with this bool
	private Animator anim;          // teddy's animator object :)
	private Vector3 ParentOldPos = Vector3.zero;
    private bool bLeftHand = true;  // use double duty to controll snagging the rope and signal it for animator to know what anim to call - left or right hand
    private float ropeScale;        // Current ropebar verical scaling, initally 0
    public bool bShootRope = false; // Is the hook extending
    private bool bShortenRope;      // Is the hook retraction after the Target is reached
    private float dist;             // Distance between the player and the target, depends on the rotation of the teddy
	public bool bKrajIgre = false;  // game over
	private Vector3 TargetLoc = new Vector3(0.55f, 1f, 9f); //viewport loc of target

	private GameObject TUTORIAL;
	private GameObject TUTORIAL_S;
	private GameObject TUTORIAL_F;

	private Audio audioC;

	public float vreme = 0;    // Timer for this game, used for tutorial

	public bool bZaustavi = true;

	private ParticleSystem puff; // the "explosion" that happens when the player is hit.

    void Awake()
    {
        // bSplash is static, so only the very first load of this scene is redirected to the splash
        // screen; later loads play normally.
        if (!GlavniMeni.bSplash)
        {
            GlavniMeni.bSplash = true;
            Application.LoadLevel("splashScreen");
        }
    }

	void Start () {
		brojPokretanja++;
		vreme = 0;
		Input.multiTouchEnabled = false;
		PET = GameObject.Find ("Pet").transform;
        handL = GameObject.Find("f_index_01_L").transform;
        handR = GameObject.Find("f_index_01_R").transform;
		hand = handL.position;
		teddyRoot = GameObject.Find ("root").transform;
		rope = GameObject.Find ("rope").transform;
        target1 = GameObject.Find("target").transform;
		target2 = GameObject.Find("target2").transform;
		target = target1;
		hinge = rope.parent.GetComponent<HingeJoint2D>();
		anim = PET.GetComponent<Animator>();
		anim.SetBool("bEnd", false);
        // The body sleeps until the first Nastavi wakes it, so nothing moves before the game
        // starts.
        rope.parent.rigidbody2D.Sleep();
		GameObject.Find ("Mesh").renderer.sortingLayerName = "Default";
		GameObject.Find ("Mesh").renderer.sortingOrder = 0;

		col_head = GameObject.Find("Col_head").transform;
		col_hips = GameObject.Find("Col_hips").transform;
		head = GameObject.Find("eye_R").transform;
		hips = GameObject.Find("spine").transform;
		puff = GameObject.Find("Puff").particleSystem;
		puff.renderer.sortingLayerName = "particles";
		puff.Stop();
		col_head.position = head.position;
		col_hips.position = hips.position;

		TUTORIAL = GameObject.Find ("TUTORIAL");
		TUTORIAL.transform.position = new Vector3(0f, 0.6f, 0f);
		TUTORIAL_S = GameObject.Find ("TUTORIAL_S");
		TUTORIAL_F = GameObject.Find ("TUTORIAL_F");

		// Stored so that the first Nastavi restores the animator's starting speed.
		LastAnimSpeed = anim.speed;

		if(GameObject.Find("AUDIO") != null){
			audioC = GameObject.Find("AUDIO").transform.GetComponent<Audio>();
		}
	}

	void Update () {

		if (!bZaustavi) {		
			// Dividing by timeScale undoes the speed-up set in LateUpdate, so vreme counts real
			// seconds. At timeScale 1.3 a delta of 0.013 adds 0.01.
			vreme += Time.deltaTime / Time.timeScale;
		}
		else { // Ovaj blok koda startuje igru za slucaj da je TextBox otvoren
			// vreme is zero only before the first Nastavi, so the first click while the tutorial
			// is shown starts the game.
			if(vreme == 0)
				if(Input.GetMouseButtonDown(0))			
				Nastavi ();

		}
		if (bKrajIgre) return;

		if (!bZaustavi){ // kada je igra pauzirana ovoga nema

		if (Input.GetMouseButtonDown (0)) { // onMouseDown()
				rope.parent.rigidbody2D.fixedAngle = false;
				bShortenRope = false;
				bFalling = false;

                if (!bShootRope)
                {
                    audioC.PlayRopeswoosh();

					if(!bStart){ //	prvi put se pokrece animacija StartSwing umesto da se pokrene GrabLeftHand/GrabRight hand
						bStart = true;
						anim.SetTrigger("tStart");
						bLeftHand = false;
					} 
					else { // svako naredno osim prvog ide preko ovog dela
						if(bLeftHand){ // home-made switcer
							bLeftHand = false;
							anim.SetTrigger("tGrabLeft");
							// Restarts the hand blend used in LateUpdate. FixedUpdate raises it by
							// 4.5 per second up to 1.1, so the swap takes about 0.24 s, and Lerp
							// clamps anything past 1.
							swapHandsTime =0;
							rope.GetComponent<SpriteRenderer>().sortingOrder = -5; // odredjuje prednost da le left ili right je iza konopca
						}
						else {
							bLeftHand = true;
							anim.SetTrigger("tGrabRight");
							swapHandsTime =0;
							rope.GetComponent<SpriteRenderer>().sortingOrder = 5; // odredjuje prednost da le left ili right je iza konopca
						}
					}

					///////////////////////////////////////////////////////////////////////////////////
                    if(target1 == target){
                       // The two targets alternate. The one not in use is moved to TargetLoc in
                       // viewport space (55% across, at the top edge, 9 units from the camera) and
                       // becomes the new target.
                       target2.position = Camera.main.ViewportToWorldPoint(TargetLoc);
                       target = target2;
                    }
					else if(target2 == target) {
						target1.position = Camera.main.ViewportToWorldPoint(TargetLoc);
						target = target1;
					}
					////////////////////////////////////////////////////////////////////////////////

                    dist = Vector3.Distance(new Vector3(target.position.x, target.position.y, rope.position.z), rope.position) * 10;
                    // dist is the world distance times 10, the unit of the rope's vertical scale,
                    // and the anchor divides by 10 to get back. A target 3 units away gives dist
                    // 30, reached in 0.06 s at 500 per second, with anchor (0, -3, 0).
                    bShootRope = true;
                    dir = new Vector3(target.position.x, target.position.y, rope.position.z) - rope.position; 	// kada se pritis mis, ziher se zna gde je cilj, odnosno gde je, tom kordinatom.
                    angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                    rope.parent.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
                }
			
		}

            if(Input.GetMouseButtonUp(0)){
                bShootRope = false;
                bShortenRope = false;                    
                ropeScale = 0;
                rope.localScale = new Vector3(0.3f, 0, 1);       
                hinge.connectedBody = null;
                hinge.enabled = false;
                // DelayFall reads bFalling only after its 0.2 s wait, so setting it on the next
                // line is in time. A new click within that wait clears it, and no falling
                // animation is triggered.
                StartCoroutine(DelayFall());
                bFalling = true;
                // fixedAngle stops the body rotating while it is free; the next click releases it
                // again.
                rope.parent.rigidbody2D.fixedAngle = true;
            }
		}
	}

	public void HitCeiling(){
	}

	void FixedUpdate () { // sve fizicke izmene se cekiraju na fixed Update
		if(bKrajIgre) return;
        if (bShootRope)
        {
            dir = new Vector3(target.position.x, target.position.y, rope.position.z) - rope.position;
            angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            rope.parent.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
            dist = Vector3.Distance(new Vector3(target.position.x, target.position.y, rope.position.z), rope.position) * 10; // "*10" se koristi kada se radi sa kaste ispod koje je collider target isto kao i ove dimenzije x10

            if(!bShortenRope && dist > 0 && ropeScale <= dist)
            {
                ropeScale += ropeShootSpeed * Time.fixedDeltaTime;

                if (ropeScale >= dist)
                {	//the rope was fully extended (ropeScale is the same as distance dist) so the rope should start shortening while the joint anchor follows it until it reaches the minimal value
                    bShortenRope = true;
                    // Clamping to dist keeps the rope from overshooting the target on the last
                    // step.
                    ropeScale = dist;
                    rope.localScale = new Vector3(0.3f, ropeScale, 1);
                    anchor = new Vector3(0, -dist/10, 0); 
                    hinge.enabled = true;
                    hinge.connectedBody = target.rigidbody2D;
                    hinge.anchor = anchor;
                    dist = 0;
                    bShootRope = false;

				}
				else
					rope.localScale = new Vector3 (0.3f, ropeScale, 1);
            }
        }

        // Shortening pulls the hinge anchor in with the rope at 25 per second, down to 15, which
        // is 1.5 world units. From 30 this takes 0.6 s.
        if (bShortenRope && ropeScale >= minRopeScale)
        {      
            ropeScale -= ropeShortenSpeed * Time.fixedDeltaTime;
            if (ropeScale < minRopeScale)
                ropeScale = minRopeScale;

            dist = ropeScale;
            rope.localScale = new Vector3(0.3f, ropeScale, 1);
            anchor = new Vector3(0, -dist / 10, 0);
            hinge.anchor = anchor;
        }

        if (swapHandsTime < 1.1f) {
			swapHandsTime += 4.5f * Time.fixedDeltaTime;
		}
    }

	void LateUpdate () { //Sav pomeraj kordinata (Pozicije) se obradjuje u lejtapdejtu. Ovo je neka vrsta grupacije update komandi, sto se odvija na samom kraju svega toga  
        float handOffset = 0;
        // While falling, the player just follows the rope body's movement since the last frame.
        // Otherwise the position blends, by swapHandsTime, from that movement to pinning the
        // gripping hand to the rope pivot.
        if (bFalling)
            teddyRoot.position += rope.parent.position - ParentOldPos;
        else
        {
            if (bLeftHand)
            {
                handOffset = -2;
                hand = Vector3.Lerp(handL.position, handR.position, swapHandsTime);
            }
            else
                hand = Vector3.Lerp(handR.position, handL.position, swapHandsTime);

            teddyRoot.position = Vector3.Lerp(teddyRoot.position + rope.parent.position - ParentOldPos, rope.parent.position - (hand + new Vector3(0, 0, handOffset) - teddyRoot.position), swapHandsTime);
        }

		col_head.position = head.position;
		col_hips.position = hips.position;

        // Stored after it has been used, so each frame's delta covers exactly one frame of
        // movement.
        ParentOldPos = rope.parent.position;

		// Game speed rises with distance as 1 + d/2500, so 250 gives 1.1, and the 1.3 cap is
		// reached at 750.
		Time.timeScale = 1 + Score.GameMaxDist/2500f;
		if (Time.timeScale > 1.3f) {
			Time.timeScale = 1.3f; 
		}
	}

	//ovaj metod je ispiljen da bi se sakrilo da igrac direktno ide na zid nakon sto pusti konopac, za neke nijanse etc
	IEnumerator DelayFall(){
		yield return new WaitForSeconds(0.2f);
        if (bFalling)
			anim.SetTrigger("tFalling");
	}
	
	public void HitWall(){
		anim.SetTrigger ("tEnd"); //final striking the wall
		anim.SetBool("bEnd", true); //final strike with the sick on the wall (just for this posture, as transition does not work the way it should)
        ropeScale = 0;
        rope.localScale = new Vector3(0.3f, ropeScale, 1);
		rope.parent.rigidbody2D.isKinematic = true;
        rope.parent.rigidbody2D.Sleep();
        bKrajIgre = true;
		puff.Play ();
		PET.FindChild ("Mesh").renderer.enabled = false;
		// When zvezdica1 exists, zvezdica2 is assumed to exist too.
		if(PET.FindChild("zvezdica1") != null){
			PET.FindChild ("zvezdica1").renderer.enabled = false;
			PET.FindChild ("zvezdica2").renderer.enabled = false;
		}
		audioC.PlayDestroy ();

		// Pauses after bKrajIgre is set, freezing physics and animation; the end menu appears 0.5
		// s later.
		Pauziraj ();
		transform.GetComponent<Interfejs>().PrikaziMeniKraj(101, 0.5f);
	}
	public void Pauziraj(){
		bZaustavi = true;
		// Only an awake body has its state saved, so pausing twice does not overwrite the stored
		// velocity and animation speed with zeros.
		if (!rope.parent.rigidbody2D.IsSleeping ()) {
			LastVelocity = rope.parent.rigidbody2D.velocity;
			rope.parent.rigidbody2D.Sleep();
			LastAnimSpeed = anim.speed;
			anim.speed = 0;
		}
	}

	public void Nastavi(){
		// Runs only on the first resume, when the tutorial objects are moved away and destroyed.
		// After that vreme grows, so this block is skipped.
		if (vreme == 0) { // ovaj kod je postavljen zbog pojavljivanja teksta u tutorialu, ukljucuje i unistava tekst.
			TUTORIAL.transform.position = new Vector3(100f, 100f, 0f);
			TUTORIAL_S.transform.position = new Vector3(100f, 100f, 0f);
			TUTORIAL_F.transform.position = new Vector3(100f, 100f, 0f);

			Destroy (TUTORIAL_S);
			Destroy (TUTORIAL_F);
			Destroy (TUTORIAL);
		}

		bZaustavi = false;
		if (rope.parent.rigidbody2D.IsSleeping()) {
			anim.speed = LastAnimSpeed;
            rope.parent.rigidbody2D.WakeUp();
            rope.parent.rigidbody2D.velocity = LastVelocity;
            LastVelocity = Vector3.zero;
		}
	}
}
