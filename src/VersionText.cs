/*
 * Displays the application version string, prefixed with "ver: ", in the attached text.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class VersionText : MonoBehaviour
{
    private void Start()
    {
        var ver = "ver: " + Application.version;
        GetComponent<TextMeshProUGUI>().text = ver;
    }
}
