/*
 * Dispatches OnItemClicked with its own GameObject when a left mouse press lands on this object's
 * collider and ScreenHolder has no open popup.
 */
using System.Linq;
using UnityEngine;
using strange.extensions.signal.impl;

public class ButtonIngameScript : MonoBehaviour {

    public readonly Signal<GameObject> OnItemClicked = new Signal<GameObject>();

	// Use this for initialization
	void Start () {
		
	}

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (ScreenHolder.Instance._openedPopups.Count > 0)
            {
                return;
            }

            var hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // Of all colliders under the cursor, the one with the highest sibling index counts as
            // clicked; a zero-direction ray tests only that point.
            hits = hits.OrderByDescending(x => x.transform.GetSiblingIndex()).ToArray();

            if (hits.Length > 0 && hits[0].collider != null && hits[0].collider.gameObject == gameObject)
            {
                OnItemClicked.Dispatch(gameObject);
            }
        }
    }
}
