using UnityEngine;

/// <summary>
/// This class should be placed on objects you want to attach different items to, such as a hand or a backpack.
/// It doesn't serve much purpose outside of the demo at this point, but at a bare minimum it's where
/// developers would place code that finds an appropriate point on the object to attach the item.
/// For example you could find the character's hand here, or add a mount with an attachment point,
/// making it possible to easily change the point of attachment without changing the code.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
    public InvBaseItem.Slot slot;

    GameObject mPrefab;
    GameObject mChild;

    /// <summary>
    /// Attach the specified object to this game object.
    /// </summary>

    public GameObject Attach(GameObject prefab)
    {
        // Attaching the prefab that is already attached does nothing and returns the existing
        // child. Passing null destroys the current child without spawning a new one.
        if (mPrefab != prefab)
        {
            // Item prefab changed -- get rid of the old item
            mPrefab = prefab;
            if (mChild != null) Destroy(mChild);

            // Attach the new item
            if (mPrefab != null)
            {
                // Instantiate the prefab under this object
                Transform myTrans = transform;
                // The clone is created at this point's world pose before being parented.
                mChild = Instantiate(mPrefab, myTrans.position, myTrans.rotation) as GameObject;
                Transform t = mChild.transform;
                // Reparenting keeps the world pose, so local position, rotation and scale are
                // reset afterwards to sit exactly on this point.
                t.parent = myTrans;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
            }
        }

        return mChild;
    }
}
