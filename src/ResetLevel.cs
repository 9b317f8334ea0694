/*
 * Snapshots and restores GameObjects through reflection over their components' public properties,
 * run from the context menu. SaveProperties records, for each object in _targets, its components
 * and the value of each readable property. SetProperties writes those values back onto the same
 * objects, so it acts only on what the last SaveProperties stored. SetTransform and
 * SetAllProperties instead copy this object's current values straight onto target. Components,
 * Properties and AllProperties only log what they find.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;

public class ResetLevel : MonoBehaviour
{

    public GameObject target;
    public GameObject[] _targets;
    Component[] _components;
    /// <summary>
    /// Components of each saved target, keyed by that target; SetProperties walks this and
    /// AllProperties reads it.
    /// </summary>
    Dictionary<GameObject, Component[]> _levelObjects = new Dictionary<GameObject, Component[]>();
    /// <summary>
    /// For each component, the value each public property had at save time; properties whose getter
    /// threw are absent.
    /// </summary>
    Dictionary<Component, Dictionary<PropertyInfo, object>> _savedValues = new Dictionary<Component, Dictionary<PropertyInfo, object>>();

    private void Awake()
    {
        // Cached at Awake; before it (in edit mode) Components reads them itself.
        _components = transform.GetComponents(typeof(Component));
        Debug.Log("_components " + _components);
    }
    [ContextMenu("Components")]
    void Components()
    {

        foreach (Component _component in _components ?? transform.GetComponents(typeof(Component)))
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

        // DeclaredOnly keeps only properties declared on Transform itself, skipping inherited ones
        // such as name and tag.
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
        // If target lacks a component of some type, GetComponent returns null, and each SetValue
        // for that type throws and is logged.
        Component[] _components = transform.GetComponents(typeof(Component));
        foreach (Component _component in _components)
        {

            Type _type = _component.GetType();
            PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo _info in _properties)
            {
                try
                {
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
            // Clone copies the array only; its entries are the same live components, so their
            // property values are saved apart for SetProperties.
            Component[] _hold = (Component[])_components.Clone();
            foreach (Component _component in _hold)
            {
                Dictionary<PropertyInfo, object> _values = _savedValues[_component] = new Dictionary<PropertyInfo, object>();
                foreach (PropertyInfo _info in _component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    try { _values[_info] = _info.GetValue(_component, null); } catch (Exception) { }
            }
            // Saving again replaces the earlier save.
            _levelObjects[_target] = _hold;
        }

        Debug.Log("Saved " + _levelObjects.Count);
    }
    [ContextMenu("AllProperties")]
    void AllProperties()
    {
        foreach (GameObject _target in _targets)
        {
            // Throws KeyNotFoundException for any target not saved yet, so SaveProperties must run
            // first.
            foreach (Component component in _levelObjects[_target])
            {
                // These are the components' current values, not the saved snapshot.
                Debug.Log(_target + " " + component.transform.position);
                Type _type = component.GetType();
                PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo _info in _properties)
                {
                    Debug.Log(" > " + _info.GetValue(component, null) +" - "+ _info.PropertyType );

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

                // When one object has two components of the same type, GetComponent returns the
                // first, so both saved sets are written onto that one.
                Type _type = _component.GetType();
                PropertyInfo[] _properties = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo _info in _properties)
                {
                   
                    try
                    {
                        // Writes back the values saved by SaveProperties. Failures are swallowed
                        // silently.
                        _info.SetValue(_target.GetComponent(_type), _savedValues[_component][_info], null);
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
