/*
 * Drives a menu enemy ball that idles and, at randomized intervals, knocks itself with a
 * horizontal impulse toward a random point. Start seeds the interval and a random starting phase.
 * Update damps spin, zeroes tiny drift and advances a seconds counter, firing the impulse once the
 * counter passes the limit.
 */
using UnityEngine;

public class EnemyMenu : MonoBehaviour
{
    public float impulsePower = 1f;
    public float actionCounterLimit = 10f;
    public float actionCounterLimitRandomizer = 10f;
	private float actionCounterLimitBase;
	public float lastActionCounter;
	
	private GameObject player;
	private ClickToMove playerCtm;
    Rigidbody rigidbodyCurrent;
    public bool isShield;
    public GameObject[] shields;
    public float shieldBackTime = 30;
	bool isSleeping = false;
	public bool isSleepOnStart = false;
	public float accuracy = 0.5f;
    public string enemyName = string.Empty;
    GameObject ln ;
	
	Rigidbody thisRigidBody;
	
    // Use this for initialization
    void Start()
    {
        rigidbodyCurrent = GetComponent<Rigidbody>();
		
		if(thisRigidBody == null)
		{
			thisRigidBody = GetComponent<Rigidbody>();
		}
		
		// A zero sleep threshold keeps the body from falling asleep, so the per-frame torque and
		// velocity changes keep acting on it.
		thisRigidBody.sleepThreshold = 0.0f;
		
		actionCounterLimitBase = actionCounterLimit;
		// With the defaults 10 and 10 this is 10 plus a value in [10, 20], so the first interval
		// falls between 20 and 30 seconds.
		actionCounterLimit = actionCounterLimitBase + Random.Range(actionCounterLimit, (actionCounterLimitBase+actionCounterLimitRandomizer));
		
		// Starting the counter at a random point, up to a third of the interval, spreads apart the
		// first pushes of several enemies.
		lastActionCounter = Random.Range(lastActionCounter, (actionCounterLimit/3));
        
        shields = GameObject.FindGameObjectsWithTag("Shield");
        isShield = false;
    }

    // Update is called once per frame
    void Update()
    {
		float currentDelta = Time.deltaTime;
		
		if(thisRigidBody == null)
		{
			thisRigidBody = GetComponent<Rigidbody>();
		}
		
		thisRigidBody.inertiaTensorRotation = new Quaternion(0.01f, 0.01f, 0.01f, 1.0f);
		// A torque opposite the angular velocity works as rotational damping, scaled by frame
		// time.
		thisRigidBody.AddTorque((-thisRigidBody.angularVelocity) * 40f * currentDelta);
		
		if(thisRigidBody.velocity.magnitude < 0.01f)
		{
			thisRigidBody.velocity = new Vector3(0f, 0f, 0f);
		}
		
        lastActionCounter += 1f * currentDelta;

		
		if(lastActionCounter > actionCounterLimit){
			if(!isSleeping)
			{
				if(!isSleepOnStart)
				{
					actionCounterLimit = actionCounterLimitBase + Random.Range(actionCounterLimitBase, (actionCounterLimitBase+actionCounterLimitRandomizer));
				
					Vector3 shotPosition = new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), Random.Range(-100f, 100f));
					
					shotPosition.x += accuracy - (Random.value * (accuracy*2f));
					shotPosition.z += accuracy - (Random.value * (accuracy*2f));
					// Copying the enemy's own height makes the push direction horizontal.
					shotPosition.y = rigidbodyCurrent.position.y;
					
					Vector3 vectorToShot = shotPosition - rigidbodyCurrent.position;
					Vector3 enemyVel = thisRigidBody.velocity;
					float enemyVelLen = Mathf.Abs(enemyVel.x) + Mathf.Abs(enemyVel.y) + Mathf.Abs(enemyVel.z);
					
					// Speed here is the sum of absolute components. Above 2 the method returns
					// before the counter is reset, so the push is retried every frame until the
					// enemy slows down.
					if(enemyVelLen > 2.0f)
					{
						return;
					}

					vectorToShot.Normalize();
					vectorToShot *= impulsePower;

					thisRigidBody.AddForce(vectorToShot, ForceMode.Impulse);
					
					lastActionCounter = 0f;
				}
			}
			
		}
    }
}
