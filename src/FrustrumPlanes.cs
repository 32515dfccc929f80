/*
 * At start, computes the six planes of the attached camera's view frustum and creates one plane
 * primitive per frustum plane, positioned and rotated to show that plane in the scene.
 */
using UnityEngine;

public class FrustrumPlanes : MonoBehaviour 
{
    Camera cam;
    Plane[] planes;
	
    void Start() 
    {
        cam = camera;
        planes = GeometryUtility.CalculateFrustumPlanes(cam);
        for(int i = 0; i < planes.Length; i++) 
        {
			GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
			plane.name = "Plane " + i;
            // A Plane satisfies normal·p + distance = 0, so -normal * distance is its point
            // nearest the origin; the rotation turns the primitive's up axis onto the normal.
            plane.transform.position = -planes[i].normal * planes[i].distance;
            plane.transform.rotation = Quaternion.FromToRotation(Vector3.up, planes[i].normal);
        }
    }
}
