/**
 * 	This class is a basic demonstration of one way to find the
 * 	nearest face to a specified point.
 */
using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour
{
    pb_Object target;

    pb_Face nearest;

    // These values just help position things in a semi-pretty way
    public float travel = 50f;
    public float speed = 0.2f;

    void Start()
    {
        // Create our plane on the xz axis.
        target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
        target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
        target.transform.position = new Vector3(travel * .5f, 0, travel * .5f);
        target.ToMesh();
        target.Refresh();

        Camera cam = Camera.main;
        cam.transform.position = new Vector3(25f, 40f, 0f);
        cam.transform.localRotation = Quaternion.Euler(new Vector3(65, 0, 0));
    }

    void Update()
    {
        // Just for fun, make our ray move in an interesting
        // manner.
        float time = Time.time * speed;

        // PerlinNoise returns about 0..1, so the point wanders over roughly 0..travel on x and z,
        // 2 units above the plane.
        Vector3 pos = new Vector3(
            Mathf.PerlinNoise(time, time) * travel,
            2,
            Mathf.PerlinNoise(time + 1f, time + 1f) * travel);

        transform.position = pos;

        // Here's our hittest/get nearest face

        // pb_Object has a null check override, which returns TRUE when
        // the underlying UnityEngine.Object has been destroyed.
        if (target == null)
        {
            Debug.LogWarning("Missing the ProBuilder Mesh target!");
            return;
        }

        // Convert the point from world space to the local space of the
        // ProBuilder mesh.
        Vector3 rayWorld = target.transform.InverseTransformPoint(transform.position);

        // First, color the previously nearest face back to it's original color.
        if (nearest != null)
            target.SetFaceColor(nearest, Color.white);

        // Now loop through each face, and calculate it's center.
        // This is not too expensive
        int count = target.faces.Length;
        float distance = Mathf.Infinity;

        // Needs at least one face, since faces[0] throws on an empty array. Seeding here also
        // means some face is always painted.
        nearest = target.faces[0];

        for (int i = 0; i < count; i++)
        {
            // Both points are in the mesh's local space, so distances compare correctly between
            // faces but are not world units when the object is scaled.
            float dist = Vector3.Distance(rayWorld, FaceCenter(target, target.faces[i]));

            // Strict less-than keeps the earliest face on ties.
            if (dist < distance)
            {
                distance = dist;
                nearest = target.faces[i];
            }
        }

        // Paint the nearest face blue.
        target.SetFaceColor(nearest, Color.blue);

        // Update the colors. In this case Refresh() would work too, but since we're not worrying about
        // UV's, collider, etc, RefreshColors() will be a little bit faster.
        target.RefreshColors();
    }

    /**
	 *	Returns the average position of the distinct vertices of a face.
	 */
    Vector3 FaceCenter(pb_Object pb, pb_Face face)
    {
        Vector3[] v = pb.vertices;

        Vector3 center = Vector3.zero;

        // Distinct indices count each shared vertex once; a quad has six triangle indices but four
        // distinct vertices.
        foreach (int i in face.distinctIndices)
        {
            center.x += v[i].x;
            center.y += v[i].y;
            center.z += v[i].z;
        }

        // A face with no distinct indices gives 0/0 = NaN, and that face then never wins the
        // comparison.
        float count = face.distinctIndices.Length;

        center.x /= count;
        center.y /= count;
        center.z /= count;

        return center;
    }
}
