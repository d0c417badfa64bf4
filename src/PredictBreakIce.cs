/*
 * Makes an ice block that shatters into physics pieces when hit hard enough and disappears soon
 * after. isBrokenStage tracks the lifecycle: 0 intact, 1 broken and counting down, 2 deactivated.
 * Start prepares every piece under the first child, the collision handler or forceBreak detaches
 * the pieces and plays the crack sound, and Update deactivates the block three seconds later.
 */
using UnityEngine;

public class PredictBreakIce : MonoBehaviour {

    ClickToMove ctm;
    int isBrokenStage = 0;
    float disappearCounter;
    public Material transparentMaterial;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Renderer>().material = transparentMaterial;

        var target = this.transform.GetChild(0).gameObject;
        // GetComponentsInChildren includes the first child itself, so every transform there except
        // those named ice_break must carry a MeshFilter. Each one gets planar UVs taken from its
        // vertex x and z, plus a BoxCollider.
        foreach(Transform thisTr in target.GetComponentsInChildren<Transform>()) {
            if (thisTr.gameObject.name == "ice_break")
            {
                continue;
            }
            Mesh mesh = thisTr.gameObject.GetComponent<MeshFilter>().mesh;
            Vector3[] vertices = mesh.vertices;
            Vector2[] uvs = new Vector2[vertices.Length];

            for (int i = 0; i < uvs.Length; i++)
            {
                uvs[i] = new Vector2(vertices[i].x, vertices[i].z);
            }

            mesh.uv = uvs;
            thisTr.gameObject.AddComponent<BoxCollider>();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if(ctm == null)
        {
            // ClickToMove is fetched lazily here, and both break paths read the audio source and
            // crack sound from this cached reference.
            ctm = LevelMain.thisRef.player.GetComponent<ClickToMove>();
        }

        if(isBrokenStage == 1)
        {
            disappearCounter += Time.deltaTime;
        }

        if (isBrokenStage == 1 && disappearCounter > 3f)
        {
            isBrokenStage = 2;
            gameObject.SetActive(false);
        }
    }

    void OnCollisionEnter(Collision hit)
    {
        Rigidbody hitRgBody = hit.gameObject.GetComponent<Rigidbody>();

        if (hit.gameObject.tag == "Player" || hit.gameObject.tag == "Enemy" || hitRgBody)
        {
            if(isBrokenStage == 0)
            {
                // Only speed along the first contact normal counts. A normal of (0,1,0) with
                // relative velocity (0,3,0) gives 3 and breaks the ice, while a hit sliding along
                // the surface gives about 0 and does not.
                float colDot = Vector3.Dot(hit.contacts[0].normal, hit.relativeVelocity);
                if (colDot > 1)
                {
                    Destroy(GetComponent<Collider>());

                    // The hitter's velocity is overwritten with the collision's relative velocity,
                    // replacing the response the impact just produced.
                    hit.transform.gameObject.GetComponent<Rigidbody>().velocity = hit.relativeVelocity;

                    var target = this.transform.GetChild(0).gameObject;
                    foreach (Transform thisTr in target.GetComponentsInChildren<Transform>())
                    {
                        if(thisTr.gameObject.name == "ice_break")
                        {
                            continue;
                        }

                        // Each piece is unparented and given a light rigidbody and an AutoHide
                        // with a 3 second limit, so the pieces fall on their own.
                        thisTr.gameObject.transform.parent = null;
                        thisTr.gameObject.AddComponent<Rigidbody>();
                        var thisRgBody = thisTr.gameObject.GetComponent<Rigidbody>();
                        thisRgBody.mass = 0.1f;
                        thisRgBody.ResetCenterOfMass();

                        thisTr.gameObject.AddComponent<AutoHide>();
                        thisTr.gameObject.GetComponent<AutoHide>().hideCounterLimit = 3f;
                    }

                    ctm.audioSource.PlayOneShot(ctm.ballToIceCrackSound, SoundManager.globSoundVol * SoundManager.vsballToIceCrackSound);

                    LevelMain.iceBreakCount++;

                    isBrokenStage = 1;
                }
            }
        }
    }

    public void forceBreak()
    {
        // Only stage 1 is skipped. Unlike a collision break, a forced break does not add to
        // LevelMain.iceBreakCount.
        if(isBrokenStage == 1)
        {
            return;
        }

        Destroy(GetComponent<Collider>());

        var target = this.transform.GetChild(0).gameObject;
        foreach (Transform thisTr in target.GetComponentsInChildren<Transform>())
        {
            if (thisTr.gameObject.name == "ice_break")
            {
                continue;
            }

            thisTr.gameObject.transform.parent = null;
            thisTr.gameObject.AddComponent<Rigidbody>();
            var thisRgBody = thisTr.gameObject.GetComponent<Rigidbody>();
            thisRgBody.mass = 0.1f;
            thisRgBody.ResetCenterOfMass();

            thisTr.gameObject.AddComponent<AutoHide>();
            thisTr.gameObject.GetComponent<AutoHide>().hideCounterLimit = 3f;
        }

        ctm.audioSource.PlayOneShot(ctm.ballToIceCrackSound, SoundManager.globSoundVol * SoundManager.vsballToIceCrackSound);

        isBrokenStage = 1;
    }
}
