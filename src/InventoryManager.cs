/*
 * Holds six public UI Button fields assigned from the Inspector, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{

    public Button itemBtn1;
    public Button itemBtn2;
    public Button itemBtn3;
    public Button itemBtn4;
    public Button itemBtn5;
    public Button itemBtn6;
}
