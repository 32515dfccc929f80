/*
 * Pins a look-at target to a world start position every frame until SetInGamePosition restores its
 * original local position and stops the pinning.
 */
using UnityEngine;

public class BeckyLookAt : MonoBehaviour
{
    Vector3 startPos;
    Vector3 startLocalPos;

    bool inStartPos;
    
    public BeckyLookAt()
    {
    }

    private void Awake()
    {
        startPos = transform.position;
        startLocalPos = transform.localPosition;

        inStartPos = true;
    }

    public void SetStartPosition(Vector3 inPos)
    {
        startPos = inPos;
        transform.position = inPos;
        inStartPos = true;
    }

    public void SetInGamePosition()
    {
        transform.localPosition = startLocalPos;
        inStartPos = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applying this every frame holds the target still even if its parent moves.
        if (inStartPos)
            transform.position = startPos;
    }
}
