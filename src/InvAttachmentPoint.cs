using UnityEngine;

/// <summary>
/// A point on the player where weapons equipped get attached to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// What slot will be expected for this attachment point.
	/// </summary>

	public InvBaseItem.Slot slot;
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab at this attachment point, deleting a previously attachment if there was one.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// The same prefab again keeps the existing child. Passing null destroys the current
		// attachment and creates nothing.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			if (mChild != null) GameObject.Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = GameObject.Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				// Reparent first, then reset the local transform, so the child sits exactly on the
				// point at unit scale whatever the prefab's own transform.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
