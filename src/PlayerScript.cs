/*
 * Moves and animates one player sprite. Update turns the virtual input flags into unit velocities
 * and raises HasFired when the cooldown allows. FixedUpdate counts that cooldown down, switches
 * the shield and dash particles from global Util state, and moves the sprite clamped inside the
 * camera collider. LateUpdate feeds the animator its idle and challenge flags and switches dust. A
 * collision with a Wave-tagged object sets IsDead, and BlinkObject runs a red flash coroutine.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]  
public class PlayerScript : MonoBehaviour {
	public System.Action HasFired;
	public int playerNumber = 1;
	public float maxSpeed = 2f;
	public float timeToFire = 0.5F;
	
	[SerializeField]
	private LevelGenerator levelGenerator;
	public float verticalVelocity;
	public float horizontalVelocity;
	private Animator animator;
	[SerializeField] private GameObject DustParticle;
	[SerializeField] private GameObject ShieldParticle;
	[SerializeField] private GameObject DashParticle;

	/// <summary>
	/// Holds the seconds left before another fire. Firing sets it to timeToFire, and FixedUpdate
	/// lowers it by fixedDeltaTime, so zero or below means the player is ready.
	/// </summary>
	public float CanFire { get; set; }

	// Use this for initialization
	private void Start () {
		this.CanFire = 0;
		this.animator = this.GetComponent<Animator>();
		// The animator's controller is replaced at start with whatever Util.LoadPlayerEscolhido
		// returns, and the death flag is cleared.
		this.animator.runtimeAnimatorController = Util.LoadPlayerEscolhido();
		this.animator.SetBool("IsDead", false);
	}
	
	/// <summary>
	/// Turns the swipes and taps of this frame into velocities and a fire, at most once per timeToFire.
	/// </summary>
	private void Update () {
		teclas pressionadas = VirtualInput.TeclasPressionadas();
		// Left wins over Right, and Down wins over Up, when both are set. For example, Left|Right
		// gives -1, Right alone gives 1, and neither gives 0.
		this.horizontalVelocity = (pressionadas & teclas.Left) != 0 ? -1 : (pressionadas & teclas.Right) != 0 ? 1 : 0;
		this.verticalVelocity = (pressionadas & teclas.Down) != 0 ? -1 : (pressionadas & teclas.Up) != 0 ? 1 : 0;
		// The cooldown is re-armed only when firing is allowed. For example, with timeToFire 0.5
		// and a 0.02 fixed step, 25 physics steps pass before the next fire.
		if ((pressionadas & teclas.Fire) != 0 && this.CanFire <= 0)
		{
			if (HasFired != null)
				HasFired();
			this.CanFire = timeToFire;
		}
	}

	private void FixedUpdate () {
		// Once Util.GameOver is set, the cooldown, particles and movement all freeze, although
		// Update keeps reading input.
		if (!Util.GameOver)
		{
			if (this.CanFire > 0)
			{
				this.CanFire -= Time.fixedDeltaTime;
			}

			if (ShieldParticle != null)
			{
				// Emission is written only when it differs from the wanted state, so shield
				// particles follow Util.Invencivel without being reset every step.
				if (Util.Invencivel && !ShieldParticle.particleEmitter.emit)
				{
					ShieldParticle.particleEmitter.emit = true;
				}

				if (!Util.Invencivel && ShieldParticle.particleEmitter.emit)
				{
					ShieldParticle.particleEmitter.emit = false;
				}
			}

			if (DashParticle != null)
			{
				// Dash shows only while Util.SpeedUp is above zero and the animator is not on a
				// challenge. IsOnChallenge here is the value set by the previous LateUpdate.
				if (Util.SpeedUp > 0 && !DashParticle.particleEmitter.emit && !animator.GetBool("IsOnChallenge"))
					DashParticle.particleEmitter.emit = true;

				if ((Util.SpeedUp <= 0 || animator.GetBool("IsOnChallenge")) && DashParticle.particleEmitter.emit)
					DashParticle.particleEmitter.emit = false;
			}


			// Each velocity is -1, 0 or 1, so every axis moves maxSpeed units per second. Diagonal
			// motion is therefore about 1.41 times faster.
			this.transform.position += new Vector3(this.horizontalVelocity * this.maxSpeed, verticalVelocity * this.maxSpeed, 0) * Time.fixedDeltaTime;
			// The position is clamped to the bounds of LevelGenerator.CameraCollider. The
			// two-argument Vector3 also sets z to 0.
			this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, this.levelGenerator.CameraCollider.bounds.min.x, this.levelGenerator.CameraCollider.bounds.max.x), 
			                                      Mathf.Clamp(this.transform.position.y, this.levelGenerator.CameraCollider.bounds.min.y, this.levelGenerator.CameraCollider.bounds.max.y));

		}
	}

	void LateUpdate() {
		this.animator.SetBool("IsStopped", this.verticalVelocity == 0 && this.horizontalVelocity == 0);
		// IsOnChallenge is true while levelGenerator.DesafioResolvido is false. Dust and, in the
		// next FixedUpdate, dash both switch off from it.
		this.animator.SetBool("IsOnChallenge", !levelGenerator.DesafioResolvido);
		bool onChallenge = this.animator.GetBool("IsOnChallenge");
		if (onChallenge && DustParticle.particleEmitter.emit)
			DustParticle.particleEmitter.emit = false;
		if (!onChallenge && !DustParticle.particleEmitter.emit)
			DustParticle.particleEmitter.emit = true;
	}

	void OnCollisionEnter2D(Collision2D coll) {

		// Only the tag is checked: any object tagged Wave starts the death animation, and nothing
		// else here reacts to the hit.
		if (coll.gameObject.tag == "Wave") {
			Logger.Log(string.Format("disparou animação de morte do personagem {0}", playerNumber));
			this.animator.SetBool("IsDead", true);
		}	
	}

	/// <summary>
	/// Fades toward red and back numBlinks times; each half of the period seconds reaches full red.
	/// </summary>
	private IEnumerator DoBlinks(int numBlinks, float seconds) {
		// The cast requires the renderer to be a SpriteRenderer.
		var spriteRenderer = (SpriteRenderer)this.renderer;

		float time = 0;
		// Each half blink takes seconds/2. With BlinkObject's 0.2, that is 0.1 s to red and 0.1 s
		// back, so three blinks take about 0.6 s. The time left over from each half carries into
		// the next one.
		float totalTime = seconds/2f;
		Color target = new Color(1,0,0);
		Color origin = Color.white;
		for (int i=0; i<numBlinks; i++) {
			// Traveling to color
			while(time < totalTime) {
				time += Time.deltaTime;
				spriteRenderer.color = Color.Lerp(origin, target, time / totalTime);
				yield return null;
			}
			// Traveling back
			while(time > 0) {
				time -= Time.deltaTime;
				spriteRenderer.color = Color.Lerp(target, origin, time / totalTime);
				yield return null;
			}
		}
		// The sprite is always left at white, the same color used as the origin.
		spriteRenderer.color = Color.white;
	}
	
	public void BlinkObject(int numBlinks)
	{
		this.StartCoroutine(DoBlinks(numBlinks, 0.2f));
	}
}
