/*
 * Moves a body under a pull toward the world origin and adds up the angle it sweeps around the
 * origin. It adds one to the score when that angle passes 360 degrees, and ends the game if the
 * body goes past the border, comes within 0.5 of the origin in the XZ plane, or collides. It reads
 * and writes shared state on the GameManager singleton. When killForces is set, the pull turns
 * into a push outward, and the body is destroyed once it is more than five times the border
 * distance from centre.
 */
using UnityEngine;

public class Force : MonoBehaviour {

	public Transform centre;
	public Vector3 lastPosition;
	public bool orbitComplete;
	public float totalAngle;
	public Vector3 orbitVelocity;

	private float distance;

	void Start()
	{
		lastPosition = this.transform.position;
	}

	void Update()
	{
		// Vector3.Angle between the last and current position vectors is the angle swept as seen
		// from the origin. This total grows in every game state.
		totalAngle += Vector3.Angle(lastPosition, this.transform.position);

		lastPosition = this.transform.position;

		if (Singleton<GameManager>.Instance.state == GameManager.State.InGame)
		{
			if (totalAngle > 360f)
			{
				// orbitComplete allows one score increment per body, however many more turns it
				// makes.
				if (!orbitComplete)
				{
					Singleton<GameManager>.Instance.score++;
					Singleton<GameManager>.Instance.checkAcheivement = true;
					orbitComplete = true;
				}
			}

			// Distance from the origin in the XZ plane, ignoring height; for example, position (3,
			// 5, 4) gives 5.
			distance = Mathf.Sqrt(Mathf.Pow(this.transform.position.x, 2f) + Mathf.Pow(this.transform.position.z, 2f));
			
			if (distance >= (Singleton<GameManager>.Instance.boarderDistance) || distance <= 0.5f)
			{
				// strength records why the game ended: 1 for reaching the centre, 2 for crossing
				// the border.
				if (distance <= 0.5f)
				{
					Singleton<GameManager>.Instance.strength = 1;
				}
				
				else if (distance >= (Singleton<GameManager>.Instance.boarderDistance))
				{
					Singleton<GameManager>.Instance.strength = 2;
				}
				Explosion e = GameObject.FindGameObjectWithTag("EXPLOSION").GetComponent<Explosion>();
				e.Explode(transform.localPosition);
				Singleton<GameManager>.Instance.EndGame();
			}
		}

		else if (Singleton<GameManager>.Instance.state == GameManager.State.EndGame)
		{
			this.GetComponent<TrailRenderer>().time = 0.5625f;
		}


		if (Vector3.Distance(this.transform.position, centre.position) > (Singleton<GameManager>.Instance.boarderDistance * 5f))
		{
			Destroy(this.gameObject);
		}
	}

	void FixedUpdate()
	{
		if (Singleton<GameManager>.Instance.killForces == false)
		{
			// The acceleration is minus the position, a spring-like pull that grows with distance.
			// Velocity is updated before position.
			orbitVelocity += (Vector3.zero - this.transform.position) * Time.deltaTime;
			this.transform.position += orbitVelocity * Time.deltaTime;
		}

		else
		{
			// The acceleration now points away from the origin and is 25 times the position, which
			// flings the body outward.
			orbitVelocity += (Vector3.zero + this.transform.position * 25f) * Time.deltaTime;
			this.transform.position += orbitVelocity * Time.deltaTime;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (Singleton<GameManager>.Instance.state == GameManager.State.InGame)
		{
			Vector3 a = collision.transform.localPosition;
			Vector3 b = transform.localPosition;
			Explosion e = GameObject.FindGameObjectWithTag("EXPLOSION").GetComponent<Explosion>();
			// The explosion is placed midway between the two bodies' local positions.
			e.Explode((a + b)/2f);
			Singleton<GameManager>.Instance.EndGame();
		}
		else
		{
			Debug.Log("Collision man");
		}
	}
}
