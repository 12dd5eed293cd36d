/*
 * Lays out up to five star widgets centered on this object. Awake builds a fixed table of x
 * offsets for each count, so it must run before CreateStar. CreateStar removes the existing
 * children, then clones the star prefab num times at the matching offsets, with depth rising from
 * the depth field.
 */
using UnityEngine;
using FensaVel.UI;

public class PetStarHelper : MonoBehaviour {

    [SerializeField]
    private GameObject star;

    public int depth;

    Vector3[] position1;
    Vector3[] position2;
    Vector3[] position3;
    Vector3[] position4;
    Vector3[] position5;

    void Awake()
    {
        position1 = new Vector3[] { new Vector3(0, 0, 0) };
        position2 = new Vector3[] { new Vector3(-15, 0, 0), new Vector3(15, 0, 0) };
        position3 = new Vector3[] { new Vector3(-25, 0, 0), new Vector3(0, 0, 0), new Vector3(25, 0, 0) };
        position4 = new Vector3[] { new Vector3(-30, 0, 0), new Vector3(-10, 0, 0), new Vector3(10, 0, 0), new Vector3(30, 0, 0) };
        position5 = new Vector3[] { new Vector3(-35, 0, 0), new Vector3(-20, 0, 0), new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(35, 0, 0) };
    }


    public void CreateStar(int num)
    {
        // The count is capped at 5. Zero or a negative count falls to the default table, but the
        // loop then creates no stars.
        if (num > 5) num = 5;

        Vector3[] position = new Vector3[]{};

        switch (num)
        {
            case 1:
                position = position1;
                break;
            case 2:
                position = position2;
                break;
            case 3:
                position = position3;
                break;
            case 4:
                position = position4;
                break;
            case 5:
                position = position5;
                break;
            default:
                position = position5;
                break;
        }

        MMUIHelper.DestroyAllChildren(transform);
        // For example, num 3 places stars at x -25, 0 and 25.
        for (int i = 0; i < num; i++)
        {
            GameObject starClone = Instantiate(star) as GameObject;
            starClone.transform.parent = transform;
            starClone.transform.localScale = Vector3.one;
            starClone.transform.localPosition = position[i];
            // Each star gets depth + i, so each one draws above the one before it.
            starClone.GetComponent<UIWidget>().depth = depth + i;
        }
    }
}
