using UnityEngine;

/// <summary>
/// Il game pad dello Sony Xperia Play: indica se e' aperto
/// </summary>
public class XPeria : MonoBehaviour
{
    public bool PhoneControllerEnabled;
}
