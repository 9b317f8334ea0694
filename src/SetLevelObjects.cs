/*
 * Records the pose of every child of one level container under this object, then puts those
 * children back into that pose, either at once or with an animation. SaveLevelObjects hides each
 * child and stores its position, rotation, scale and Rigidbody flags in _levelObjects.
 * ResetLevelObjects writes those values straight back. PlaceLevelObjects moves each object out to
 * x = ±15, shows it and sets _rePlace, after which Update eases every object back to its saved
 * position. Save has to run first, because the other two only work on the list it fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetLevelObjects : MonoBehaviour
{
    /// <summary>
    /// Index of the child whose children Save records; nothing here assigns it, so it keeps its
    /// default of 0 and child 0 is used.
    /// </summary>
    private int _currentLevel;
    public List<LevelObjects> _levelObjects = new List<LevelObjects>();
	
	/// <summary>
	/// True while Update is easing objects home; PlaceLevelObjects sets it, and Update clears it
	/// once every object has reached its saved position.
	/// </summary>
	private bool _rePlace;

    /// <summary>
    /// Runs from the component's inspector context menu and restores the saved pose immediately,
    /// with no animation.
    /// </summary>
    [ContextMenu("ResetLevelObjects")]
    private void ResetLevelObjects()
    {
        foreach (var item in _levelObjects)
        {
            var obj = item._transform;
            item._transform.position = item._position;
            item._transform.rotation = item._rotation;
            item._transform.localScale = item._scale;
            if (obj.GetComponent<Rigidbody>())
            {
                item._transform.GetComponent<Rigidbody>().isKinematic = item._isKinematic;
                item._transform.GetComponent<Rigidbody>().useGravity = item._useGravity;
            }
        }
    }

    [ContextMenu("SaveLevelObjects")]
    public void SaveLevelObjects()
    {
        _levelObjects.Clear();
        // Only direct children of the chosen level are recorded; deeper descendants are not
        // stored.
        foreach (Transform child in transform.GetChild(_currentLevel))
        {
            // Children are hidden as they are recorded, and PlaceLevelObjects is what shows them
            // again.
            child.gameObject.SetActive(false);
            var temp = new LevelObjects();
            temp._transform = child;
            temp._position = new Vector3(child.position.x, child.position.y, child.position.z);
            temp._rotation = new Quaternion(child.rotation.x, child.rotation.y, child.rotation.z, child.rotation.w);
            temp._scale = new Vector3(child.localScale.x, child.localScale.y, child.localScale.z);
            // Objects without a Rigidbody keep both stored flags at false.
            if (child.GetComponent<Rigidbody>())
            {
                temp._isKinematic = false;
                temp._useGravity = false;
                temp._isKinematic = child.GetComponent<Rigidbody>().isKinematic;
                temp._useGravity = child.GetComponent<Rigidbody>().useGravity;
            }
            _levelObjects.Add(temp);
        }
    }

    [ContextMenu("PlaceLevelObjects")]
    private void PlaceLevelObjects()
    {
        foreach (var item in _levelObjects)
        {
            var obj = item._transform;
            // Each object is sent by quadrant, with z forced to 0: (3, 2, 1) becomes (15, 2, 0),
            // and (-4, 8, 0) becomes (-15, 15, 0); a point with negative x and y exactly 5 is
            // caught by the second branch.
            if (obj.position.x >= 0 && obj.position.y <= 5)
            {
                obj.position = new Vector3(15, obj.position.y, 0);
            }
            else if (obj.position.x < 0 && obj.position.y <= 5)
            {
                obj.position = new Vector3(-15, obj.position.y, 0);
            }
            else if (obj.position.x >= 0 && obj.position.y > 5)
            {
                obj.position = new Vector3(15, 15, 0);
            }
            else if (obj.position.x < 0 && obj.position.y >= 5)
            {
                obj.position = new Vector3(-15, 15, 0);
            }
            obj.gameObject.SetActive(true);
        }
        _rePlace = true;
    }

	void Update()
	{
		if(_rePlace)
		{
            foreach (var item in _levelObjects)
            {
                var obj = item._transform;
                // Each frame covers 10% of the remaining distance, so the gap shrinks without ever
                // closing on its own; Sensitive snaps the object into place once it is close.
                item._transform.position = Vector3.Lerp(item._transform.position, item._position, .1f);
                if(Sensitive(item._transform.position, item._position))
                {
                    item._transform.position = item._position;
                }
            }
			// If any object is still away from its saved position, the early return leaves
			// _rePlace set so the loop runs again next frame.
			foreach (var item in _levelObjects)
			{
				if(item._transform.position != item._position)
				{
					return;
				}
			}
			_rePlace = false;
		}
	}

    /// <summary>
    /// Returns true when source lies strictly within 0.01 of target on both x and y, and z is
    /// ignored; for example, source x 4.995 against target 5 gives 5.005 &gt; 5 and 4.985 &lt; 5.
    /// </summary>
    private bool Sensitive(Vector3 source, Vector3 target)
    {
        var temp = new Vector3(0.01f, 0.01f, 0);
        if (source.x + temp.x > target.x && source.x - temp.x < target.x && source.y + temp.y > target.y && source.y - temp.y < target.y)
        { 
            return true;
        }

        return false;
    }
}
