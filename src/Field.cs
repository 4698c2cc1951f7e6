/*
 * Base component for ability fields. It holds the owning element, the game control, a speed, a
 * direction and a timer value, and each subclass uses them its own way in InitDisplay and its
 * update methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Field : MonoBehaviour
{
    public GameControl gameControl;
    public ElementPreset element;
    public Image image;
    public FieldType fieldType;
    /// <summary>
    /// Defaults to 1. Subclasses use it as a lifetime countdown, an elapsed time or a tick timer.
    /// </summary>
    public float oneTime = 1;
    public float speed = 1;
    public Vector3 vector3;
    public virtual void InitDisplay() { }
}
