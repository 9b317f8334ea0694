/*
 * Copies the direct children of _currentLevel into new GameObjects by copying every component's
 * public properties through reflection, run from the context menu. Clone pairs each child with a
 * new object in _levelObjects and puts the copies in a hidden "Clones" container under
 * _currentLevel. ResetLevel copies each copy's values back onto its original.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;

public class CloneLevel : MonoBehaviour
{

    public Transform _currentLevel;

  
    Component[] _components;
    Dictionary<GameObject, GameObject> _levelObjects = new Dictionary<GameObject, GameObject>();


    [ContextMenu("Clone")]
    void Clone()
    {
        // The container is inactive, so every copy placed under it stays hidden.
        GameObject _empty = new GameObject();
        _empty.SetActive(false);
        _empty.name = "Clones";


        foreach (Transform child in _currentLevel)
        {
            Debug.Log("transform " + child);
            GameObject _temp = new GameObject();
            // Dictionary.Add throws for a key already present, so a second Clone without clearing
            // _levelObjects stops at the first child.
            _levelObjects.Add(child.gameObject, _temp);
        }

        foreach (KeyValuePair<GameObject, GameObject> item in _levelObjects)
        {
            
            Transfer(item.Key, item.Value);
            item.Value.transform.parent = _empty.transform;
        }
        _empty.transform.parent = _currentLevel;
    }


    private void Transfer(GameObject source, GameObject target)
    {
        Component[] _components = source.GetComponents(typeof(Component));

        foreach (Component _component in _components)
        {

            Type _type = _component.GetType();
            // Every GameObject already has a Transform, so that component is reused; other types
            // are added.
            Component _targetComponent = target.GetComponent(_type);

            if (!_targetComponent)
            {
                _targetComponent = target.AddComponent(_type);
            }


            PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField);
            foreach (PropertyInfo _info in _properties)
            {
                try
                {
                    // Properties that cannot be read or written throw; the error is only logged
                    // and copying goes on.
                    _info.SetValue(target.GetComponent(_type), _info.GetValue(_component, null), null);

                }
                catch (Exception e)
                {
                    Debug.Log("e " + e);

                }
            }
        }
    }

    [ContextMenu("GetClones")]
    void GetClones()
    {
        foreach (KeyValuePair<GameObject, GameObject> item in _levelObjects)
        {
            Debug.Log(item.Key + " " + item.Value);
        }
    }

    [ContextMenu("ResetLevel")]
    void ResetLevel()
    {
        foreach (KeyValuePair<GameObject, GameObject> item in _levelObjects)
        {

            Transfer(item.Value, item.Key);
            item.Key.transform.parent = _currentLevel;
        }
    }


}
