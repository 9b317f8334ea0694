/*
 * Treats each child of this object as one level, and uses SaveAllLevels to snapshot the position,
 * rotation, scale and Rigidbody flags of each level piece. SelectLevel shows one level, and
 * PlaceLevelObjects throws its pieces out to the sides with physics frozen. Update then glides
 * them back each frame, and once all have arrived it restores their Rigidbody flags and calls
 * GameManager.SetBall. LevelReset snaps a level straight back to its snapshot. Everything indexes
 * _allLevels by level id, so SaveAllLevels must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LevelManager : MonoBehaviour
{
    public GameManager GameManager;
    /// <summary>
    /// Entry i holds the snapshots of the direct children of child i, in child order.
    /// </summary>
    public List<List<LevelObjects>> _allLevels = new List<List<LevelObjects>>();
    /// <summary>
    /// Level last chosen by SelectLevel; LevelReset, PlaceLevelObjects and Update read its
    /// snapshots.
    /// </summary>
    int _levelId;
    /// <summary>
    /// Set by PlaceLevelObjects, and cleared by Update once every piece is back.
    /// </summary>
    bool _rePlace;

    public void SaveAllLevels()
    {
        Debug.Log("saving all levels");
        for (int i = 0; i < transform.childCount; i++)
        {
            List<LevelObjects> _levelObjects = new List<LevelObjects>();
            foreach (Transform child in transform.GetChild(i))
            {
                // Pieces are hidden when saved; PlaceLevelObjects or SpawnPoint shows them again.
                child.gameObject.SetActive(false);
                LevelObjects _objects = new LevelObjects();
                _objects._transform = child;
                // World position and rotation plus local scale: the targets used by Update and
                // LevelReset.
                _objects._position = new Vector3(child.position.x, child.position.y, child.position.z);
                _objects._rotation = new Quaternion(child.rotation.x, child.rotation.y, child.rotation.z, child.rotation.w);
                _objects._scale = new Vector3(child.localScale.x, child.localScale.y, child.localScale.z);
                if (child.GetComponent<Rigidbody>())
                {
                    _objects._isKinematic = false;
                    _objects._useGravity = false;
                    _objects._isKinematic = child.GetComponent<Rigidbody>().isKinematic;
                    _objects._useGravity = child.GetComponent<Rigidbody>().useGravity;
                }
                _levelObjects.Add(_objects);
            }
            _allLevels.Add(_levelObjects);
        }
        Debug.Log("saved alllevels " + _allLevels.Count);
        Debug.Log("lvel 0" + _allLevels[0]);
    }

    public void CloseLevels()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// _levelId must be below the child count, and _allLevels must already hold that level.
    /// </summary>
    public void SelectLevel(int _levelId)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        this._levelId = _levelId;
        transform.GetChild(_levelId).gameObject.SetActive(true);
        PlaceLevelObjects();

    }

    /// <summary>
    /// Activates the level and its direct children, then returns the position of the first
    /// SpawnPoint found in it, or Vector3.zero if there is none.
    /// </summary>
    public Vector3 SpawnPoint(int _levelId)
    {
        transform.GetChild(_levelId).gameObject.SetActive(true);
        foreach (Transform child in transform.GetChild(_levelId))
        {
            child.gameObject.SetActive(true);
        }
        SpawnPoint _point = transform.GetChild(_levelId).GetComponentInChildren<SpawnPoint>();
        if (_point)
        {
            return _point.transform.position;
        }
        return Vector3.zero;
    }


    [ContextMenu("level reset")]
    public void LevelReset()
    {
        transform.GetChild(GameManager._activeLevel).gameObject.SetActive(false);
        List<LevelObjects> _objects = _allLevels[_levelId];
        foreach (LevelObjects _object in _objects)
        {
            Transform _transform = _object._transform;
            _object._transform.position = _object._position;
            _object._transform.rotation = _object._rotation;
            _object._transform.localScale = _object._scale;

            if (_transform.GetComponent<Rigidbody>())
            {
                // The body is made kinematic and stopped before the saved kinematic and gravity
                // flags are put back.
                _object._transform.GetComponent<Rigidbody>().isKinematic = true;
                _object._transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
                _object._transform.GetComponent<Rigidbody>().isKinematic = _object._isKinematic;
                _object._transform.GetComponent<Rigidbody>().useGravity = _object._useGravity;
            }
        }
        transform.GetChild(GameManager._activeLevel).gameObject.SetActive(true);
    }

    [ContextMenu("PlaceLevelObjects")]
    void PlaceLevelObjects()
    {
        List<LevelObjects> _objects = _allLevels[_levelId];
        foreach (LevelObjects _object in _objects)
        {
            Transform _transform = _object._transform;
            // Sorted by side (x sign) and height (around y = 5): low pieces keep their y, high
            // pieces go to y = 15. A piece at exactly y = 5 goes to the lower branch of its side,
            // and z is always set to 0.
            if (_transform.position.x >= 0 && _transform.position.y <= 5f)
            {
                _transform.position = new Vector3(15, _transform.position.y, 0);

            }
            else if (_transform.position.x < 0 && _transform.position.y <= 5f)
            {
                _transform.position = new Vector3(-15, _transform.position.y, 0);

            }
            else if (_transform.position.x >= 0 && _transform.position.y > 5f)
            {
                _transform.position = new Vector3(15, 15f, 0);

            }
            else if (_transform.position.x < 0 && _transform.position.y >= 5f)
            {
                _transform.position = new Vector3(-15, 15, 0);
            }

            // Pieces turn kinematic so physics cannot move them while Update pulls them back;
            // their saved flags return only after all have arrived.
            if (_transform.GetComponent<Rigidbody>())
            {
                Debug.Log("--------- " + _transform.name + " " + _transform.GetComponent<Rigidbody>().isKinematic);
                _transform.GetComponent<Rigidbody>().isKinematic = true;


            }
            _transform.gameObject.SetActive(true);
        }
        transform.GetChild(GameManager._activeLevel).gameObject.SetActive(true);
        _rePlace = true;
    }

    void Update()
    {
        if (_rePlace)
        {
            List<LevelObjects> _objects = _allLevels[_levelId];
            foreach (LevelObjects _object in _objects)
            {
                Transform _transform = _object._transform;

                // Moves each piece by Time.deltaTime × 5 of its remaining gap, about 8% per frame
                // at 60 fps, so it slows as it nears the target.
                _object._transform.position = Vector3.Lerp(_object._transform.position, _object._position, Time.deltaTime * 5f);

                // Lerp never reaches the target exactly, so a piece within 0.01 on x and y is
                // snapped onto it.
                if (Sensitive(_object._transform.position, _object._position))
                {
                    _object._transform.position = _object._position;

                }
                if (_object._transform.GetComponent<Rigidbody>())
                {
                    _object._transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }




            }
            // Uses Unity's near-equality for Vector3; if any piece is still off, this frame ends
            // and the next frame checks again.
            foreach (LevelObjects _object in _objects)
            {
                if (_object._transform.position != _object._position)
                {
                    return;
                }

            }
            // Runs once per placement, because _rePlace is cleared right after SetBall.
            foreach (LevelObjects _object in _objects)
            {
                Debug.Log("zzzzzzzzzzz " + _object._transform.name + " " + _object._transform.GetComponent<Rigidbody>());
                if (_object._transform.GetComponent<Rigidbody>())
                {
                    _object._transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _object._transform.GetComponent<Rigidbody>().useGravity = _object._useGravity;
                    _object._transform.GetComponent<Rigidbody>().isKinematic = _object._isKinematic;
                }

            }
            GameManager.SetBall();
            _rePlace = false;
        }
    }

    /// <summary>
    /// True when source lies strictly within 0.01 of target on x and y; z is ignored. Against x =
    /// 5, a value of 4.995 passes and 4.98 does not.
    /// </summary>
    bool Sensitive(Vector3 source, Vector3 target)
    {
        Vector3 _value = new Vector3(0.01f, 0.01f, 0);
        if (source.x + _value.x > target.x && source.x - _value.x < target.x && source.y + _value.y > target.y && source.y - _value.y < target.y)
        {


            return true;
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Snapshot of one level piece: its Transform, world position and rotation, local scale, and
/// Rigidbody flags, which stay false without a Rigidbody.
/// </summary>
public class LevelObjects
{
    public Transform _transform;
    public Vector3 _position;
    public Quaternion _rotation;
    public Vector3 _scale;
    public bool _isKinematic;
    public bool _useGravity;
}
