/*
 * Base for button behaviours; RequireComponent makes Unity add a Button to any object that has a
 * subclass.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Button))]
public abstract class ButtonBase : MonoBehaviour
{
    public abstract void OnClick();
}
