using UnityEngine;
using TMPro;
using UniRx;

/// <summary>
/// Start and Update are empty, so this component does nothing yet.
/// </summary>
public class EndingManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
