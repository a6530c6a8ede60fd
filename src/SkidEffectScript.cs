/*
 * Draws skid marks under a wheel. On every physics step where the wheel's absolute sideways slip
 * reaches SkidAt, it spawns a new quad-mesh object that joins the previous wheel edge to the
 * current one. Each quad is destroyed five seconds later. The skidding flag links consecutive
 * quads into a strip, and it is cleared as soon as slip falls below the threshold, so the next
 * skid starts a fresh strip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SkidEffectScript : MonoBehaviour
{

    /// <summary>
    /// Compared against the absolute sideways slip: a slip of -0.6 counts as 0.6, which at the
    /// default 0.5 spawns a mark.
    /// </summary>
    public float SkidAt = 0.5f;
    float smokeDepth = 0.4f;
    float markWidth = 0.2f;
    public float curFriction;

    Vector3[] lastPosition = new Vector3[2];
    int skidding;
    public Material skidMaterial;
    public Text floatingDriftTxt;
    public float drift_count;

    void Start()
    {
    }

    void FixedUpdate()
    {
        WheelHit hit;
        gameObject.GetComponent<WheelCollider>().GetGroundHit(out hit);
        curFriction = Mathf.Abs(hit.sidewaysSlip);
        if (SkidAt <= curFriction)
        {
            SkeedMesh();
        }
        else
        {
            skidding = 0;
        }
    }



    void SkeedMesh()
    {
        WheelHit hit;
        GetComponent<WheelCollider>().GetGroundHit(out hit);

        GameObject holder = new GameObject("Marks");
        holder.AddComponent<MeshFilter>();
        holder.AddComponent<MeshRenderer>();

        Mesh mesh = new Mesh();
        Vector3[] v = new Vector3[4];
        int[] t = new int[] { 0, 1, 2, 2, 3, 0 };

        // The first quad has zero area because v0 equals v3 and v1 equals v2; it only records the
        // edge so the next step can stretch a quad from it.
        if (skidding == 0)
        {
            // The edge spans markWidth on either side of the wheel, rotated by yaw only and raised
            // 0.2 units. At yaw 0 with markWidth 0.2 it runs from x-0.2 to x+0.2.
            v[0] = transform.position + (Quaternion.Euler(0, transform.eulerAngles.y, 0)) * new Vector3(markWidth, .2f, 0);
            v[1] = transform.position + (Quaternion.Euler(0, transform.eulerAngles.y, 0)) * new Vector3(-markWidth, .2f, 0);
            v[2] = transform.position + (Quaternion.Euler(0, transform.eulerAngles.y, 0)) * new Vector3(-markWidth, .2f, 0);
            v[3] = transform.position + (Quaternion.Euler(0, transform.eulerAngles.y, 0)) * new Vector3(markWidth, .2f, 0);

            lastPosition[0] = v[2];
            lastPosition[1] = v[3];
            skidding = 1;
        }
        else
        {
            // Reuses the previous edge, swapped so the four vertices run around the quad for
            // triangles 0-1-2 and 2-3-0.
            v[0] = lastPosition[1];
            v[1] = lastPosition[0];
            v[2] = transform.position + (Quaternion.Euler(0, transform.eulerAngles.y, 0)) * new Vector3(-markWidth, .2f, 0);
            v[3] = transform.position + (Quaternion.Euler(0, transform.eulerAngles.y, 0)) * new Vector3(markWidth, .2f, 0);
            lastPosition[0] = v[2];
            lastPosition[1] = v[3];
        }

        mesh.vertices = v;
        mesh.triangles = t;
        mesh.RecalculateNormals();

        holder.GetComponent<MeshFilter>().mesh = mesh;
        holder.GetComponent<MeshRenderer>().material = skidMaterial;

        StartCoroutine(destroySkidmarks(holder));
    }


    IEnumerator destroySkidmarks(GameObject d_skid)
    {
        yield return new WaitForSeconds(5f);
        // The mesh made at runtime is not freed with its holder.
        Destroy(d_skid.GetComponent<MeshFilter>().sharedMesh);
        Destroy(d_skid);
    }


}
