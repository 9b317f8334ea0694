using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// Editor helpers that copy component property values from this object or from saved targets by
/// reflection.
/// </summary>
public class ResetLevel : MonoBehaviour
{

    public GameObject target;
    public GameObject[] _targets;
    Component[] _components;
    Dictionary<GameObject, Component[]> _levelObjects = new Dictionary<GameObject, Component[]>();

    private void Awake()
    {
        // Cached at Awake, so Components only works in play mode.
        _components = transform.GetComponents(typeof(Component));
        Debug.Log("_components " + _components);
    }
    [ContextMenu("Components")]
    void Components()
    {

        foreach (Component _component in _components)
        {
            Debug.Log("component " + _component);
        }
    }
    [ContextMenu("Properties")]
    void Properties()
    {
        Component _currentTransform = transform.GetComponent<Transform>();
        Type _type = _currentTransform.GetType();

        PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (PropertyInfo _info in _properties)
        {
            Debug.Log("info " + _info);

        }
    }

    [ContextMenu("SetTransform")]
    void SetTransform()
    {
        Component _currentTransform = transform.GetComponent<Transform>();
        Type _type = _currentTransform.GetType();

        // DeclaredOnly limits the copy to properties that Transform itself declares.
        PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        foreach (PropertyInfo _info in _properties)
        {
            Debug.Log("info " + _info);
            try { _info.SetValue(target.GetComponent(_type), _info.GetValue(_currentTransform, null), null); }
            catch (Exception e) { Debug.Log("e " + e); }
        }
    }



    [ContextMenu("SetAllProperties")]
    void SetAllProperties()
    {
        Component[] _components = transform.GetComponents(typeof(Component));
        foreach (Component _component in _components)
        {

            Type _type = _component.GetType();
            PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo _info in _properties)
            {
                try
                {
                    // target must have each component type; when it doesn't, GetComponent returns
                    // null, SetValue throws, and the error is logged.
                    _info.SetValue(target.GetComponent(_type), _info.GetValue(_component, null), null);

                }
                catch (Exception e)
                {
                    Debug.Log("e " + e);

                }
            }
        }
    }

    [ContextMenu("SaveProperties")]
    void SaveProperties()
    {

        foreach (GameObject _target in _targets)
        {
            Component[] _components = _target.GetComponents(typeof(Component));
            Component[] _hold = new Component[_components.Length];
            // Clone copies the array only; its entries are the same live components, so later
            // changes on the targets show up in them.
            _hold = (Component[])_components.Clone();
            // Saving twice throws on the duplicate key.
            _levelObjects.Add(_target, _hold);
        }

        Debug.Log("Saved " + _levelObjects.Count);
    }
    [ContextMenu("AllProperties")]
    void AllProperties()
    {
        foreach (GameObject _target in _targets)
        {
            foreach (Component component in _levelObjects[_target])
            {
                Debug.Log(_target + " " + component.transform.position);
                Type _type = component.GetType();
                PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo _info in _properties)
                {
                    Debug.Log(" > " + _info.GetValue(component, null) +" - "+ _info.GetType() );

                }
            }
        }
    }
    [ContextMenu("SetProperties")]
    void SetProperties()
    {
     

        foreach (KeyValuePair<GameObject, Component[]> _object in _levelObjects)
        {
            Component[] _components = _object.Value;
            GameObject _target = _object.Key;
            foreach (Component _component in _components)
            {

                Type _type = _component.GetType();
                PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo _info in _properties)
                {
                   
                    try
                    {
                        // Since the saved components are the targets' own, this mostly writes each
                        // value back onto itself. Failures are swallowed silently.
                        _info.SetValue(_target.GetComponent(_type), _info.GetValue(_component, null), null);
                        Debug.Log(">>> "+_target+" - "+_type+" - "+  _component + " " + _info.GetValue(_component, null));

                    }
                    catch (Exception)
                    {
                      


                    }
                }
            }
        }
    }

}
