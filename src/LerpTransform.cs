/*
 * Smooths the transform of objects owned by other clients. The owner writes its local position and
 * rotation into the Photon stream. A receiver applies the rotation at once, stores the position
 * and interpolates toward it in Update. The owner's copy never interpolates.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class LerpTransform : Photon.MonoBehaviour
{
    private Vector3 latestCorrectPos;
    private Vector3 onUpdatePos;
    float fraction;

    public void Awake()
    {
        // The owner moves its own transform, so its interpolation Update is switched off.
        if (photonView.isMine)
        {
            this.enabled = false;
        }
		
		// Both ends start at the current position, so nothing moves before the first update
		// arrives.
		latestCorrectPos = transform.position;
        onUpdatePos = transform.position;
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            Vector3 pos = transform.localPosition;
            Quaternion rot = transform.localRotation;
            stream.Serialize(ref pos);
            stream.Serialize(ref rot);
        }
        else
        {
            Vector3 receivedPos = Vector3.zero;
            Quaternion receivedRot = Quaternion.identity;
            stream.Serialize(ref receivedPos);
            stream.Serialize(ref receivedRot);

            latestCorrectPos = receivedPos;
            onUpdatePos = transform.localPosition;
            // Each update restarts from where the object is now. At 9 per second, fraction reaches
            // 1 in about 0.11 s, and Lerp then holds at the received position.
            fraction = 0;
            transform.localRotation = receivedRot;
        }
    }

    public void Update()
    {
        fraction += Time.deltaTime * 9;
        transform.localPosition = Vector3.Lerp(onUpdatePos, latestCorrectPos, fraction);
    }
}
