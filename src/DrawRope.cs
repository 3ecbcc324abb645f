/*
 * Draws the rope each frame as one mesh stretched between the hook point and the player point. The
 * mesh is placed at their midpoint, turned to lie along the line between them and scaled to their
 * distance, with a fixed width set in Start.
 */
using UnityEngine;

public class DrawRope : MonoBehaviour
{
    [SerializeField] Transform PlayerPoint;
    [SerializeField] Transform HookPoint;
    [SerializeField] Mesh model;
    [SerializeField] Material material;

    float width;
    float height;

    Matrix4x4 rope;

    void Start()
    {
        width = 0.01f;
    }

    void Update()
    {

        float midX = HookPoint.position.x + ((PlayerPoint.position.x - HookPoint.position.x) / 2);
        float midY = HookPoint.position.y + ((PlayerPoint.position.y - HookPoint.position.y) / 2);
        // Atan2 gets x first here, so the angle is measured from +Y toward +X. A hook straight
        // above the midpoint gives 0; a hook directly to its right gives 90, which the negated Z
        // rotation turns into -90 so that +Y points along +X.
        float angle = Mathf.Atan2(HookPoint.position.x - midX, HookPoint.position.y - midY) * Mathf.Rad2Deg;
        height = Vector3.Magnitude(new Vector3(PlayerPoint.position.x - HookPoint.position.x, PlayerPoint.position.y - HookPoint.position.y, 0));

        // The matrices apply right to left: scale to width by height, rotate about Z, then move to
        // the midpoint, so the model's local Y axis ends up along the rope.
        rope = (Matrix4x4.identity * Matrix4x4.Translate(new Vector3(midX, midY, transform.position.z)) * Matrix4x4.Rotate(Quaternion.Euler(0, 0, -angle)) * Matrix4x4.Scale(new Vector3(width, height, 1)));

        Graphics.DrawMesh(model, rope, material, 0);

    }
}
