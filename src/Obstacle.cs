/*
 * Moves an obstacle back and forth along up to three axes, between its start position and the
 * start plus the configured distances, and spins it in place. Start fixes the per-axis bounds and
 * starting directions. Update rotates through the rigidbody, then steps the transform and reverses
 * any axis that left its range.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float rotatingPower = 1f;
    public float rotatingDir = 1f;
    public float xMoveDistance = 0f;
    public float yMoveDistance = 0f;
    public float zMoveDistance = 0f;
    public float moveSpeed = 0f;
    public float rotateX = 0f;
    public float rotateZ = 0f;
    public float rotateY = 1f;
    float xFinal;
    float yFinal;
    float zFinal;
    float xStart;
    float yStart;
    float zStart;
    int xMoveDir = 1;
    int yMoveDir = 1;
    int zMoveDir = 1;
    Rigidbody rigidbodyCurrent;
    // Use this for initialization
    void Start ()
    {
        rigidbodyCurrent = GetComponent<Rigidbody>();

        xStart = transform.position.x;
        yStart = transform.position.y;
        zStart = transform.position.z;

        // Each axis travels between its start and its start plus its distance; a negative distance
        // sets the starting direction to -1.
        xFinal = xStart + xMoveDistance;
        yFinal = yStart + yMoveDistance;
        zFinal = zStart + zMoveDistance;

        if(xFinal < xStart)
        {
            xMoveDir = -1;
        }
        if (yFinal < yStart)
        {
            yMoveDir = -1;
        }
        if (zFinal < zStart)
        {
            zMoveDir = -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        var delta = Time.deltaTime;

        if (rotatingPower != 0f)
        {
            // Scaling the axis by delta changes only its length, not its direction. The angle
            // works out to rotatingDir * rotatingPower degrees per second, so a power of 90 gives
            // a quarter turn each second.
            Vector3 rotateAroundMoveVec = new Vector3(rotateX*delta, rotateY * delta, rotateZ * delta);
            // Using the body's own position as the origin keeps it in place, so only its
            // orientation changes.
            rotateRigidBodyAroundPointBy(rigidbodyCurrent, rigidbodyCurrent.position, rotateAroundMoveVec, (rotatingDir * rotatingPower) * delta);
        }

        // A moveSpeed of zero or less, or all three distances at zero, leaves the position
        // unchanged.
        if(moveSpeed > 0f)
        {
            float xMove = 0f;
            float yMove = 0f;
            float zMove = 0f;

            if (xMoveDistance != 0f)
            {
                xMove = (moveSpeed * xMoveDir) * delta;
            }
            if (yMoveDistance != 0f)
            {
                yMove = (moveSpeed * yMoveDir) * delta;
            }
            if (zMoveDistance != 0f)
            {
                zMove = (moveSpeed * zMoveDir) * delta;
            }

            if (xMoveDistance != 0f || yMoveDistance != 0f || zMoveDistance != 0f)
            {

                Vector3 thisPosMove = new Vector3(transform.position.x + xMove, transform.position.y + yMove, transform.position.z + zMove);
                transform.position = thisPosMove;

                // An axis that passed its upper or lower bound has its direction reversed. With
                // start 0, distance 2, speed 1 and delta 0.5, x goes 0.5, 1, 1.5, 2; then 2.5
                // exceeds 2, the direction flips to -1, and the extra step below brings x back to
                // 2 in the same frame.
                bool isChangeMovement = false;
                if (transform.position.x > Mathf.Max(xStart, xFinal))
                {
                    xMoveDir *= -1;
                    isChangeMovement = true;
                }
                if (transform.position.y > Mathf.Max(yStart, yFinal))
                {
                    yMoveDir *= -1;
                    isChangeMovement = true;
                }
                if (transform.position.z > Mathf.Max(zStart, zFinal))
                {
                    zMoveDir *= -1;
                    isChangeMovement = true;
                }

                if (transform.position.x < Mathf.Min(xStart, xFinal))
                {
                    xMoveDir *= -1;
                    isChangeMovement = true;
                }
                if (transform.position.y < Mathf.Min(yStart, yFinal))
                {
                    yMoveDir *= -1;
                    isChangeMovement = true;
                }
                if (transform.position.z < Mathf.Min(zStart, zFinal))
                {
                    zMoveDir *= -1;
                    isChangeMovement = true;
                }

                if (isChangeMovement)
                {
                    // Only an axis that flipped (its step this frame runs against its new
                    // direction) steps back; the others keep their single step.
                    if (xMove * xMoveDir < 0f)
                    {
                        xMove = (moveSpeed * xMoveDir) * delta;
                    }
                    else
                    {
                        xMove = 0f;
                    }
                    if (yMove * yMoveDir < 0f)
                    {
                        yMove = (moveSpeed * yMoveDir) * delta;
                    }
                    else
                    {
                        yMove = 0f;
                    }
                    if (zMove * zMoveDir < 0f)
                    {
                        zMove = (moveSpeed * zMoveDir) * delta;
                    }
                    else
                    {
                        zMove = 0f;
                    }

                    Vector3 thisPosMoveTo = new Vector3(transform.position.x + xMove, transform.position.y + yMove, transform.position.z + zMove);
                    transform.position = thisPosMoveTo;
                }
            }
        }
    }

    /// <summary>
    /// Orbits the body around origin by angle degrees about axis. The offset from origin is rotated
    /// by q and added back, while the orientation is multiplied by q on the right, which turns it
    /// about the axis in the body's own frame. Both results are applied with MovePosition and
    /// MoveRotation.
    /// </summary>
    public void rotateRigidBodyAroundPointBy(Rigidbody rb, Vector3 origin, Vector3 axis, float angle)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis); 
        Vector3 newPosition = q * (rb.transform.position - origin) + origin;
        Quaternion newRotation = rb.transform.rotation * q;
        rb.MovePosition(newPosition);
        rb.MoveRotation(newRotation);
    }
}
