/*
 * Writes amount as plain text into the TextMeshProUGUI on the same object.
 */
using UnityEngine;

public class UpdateCrystals : UI
{

    public override void UpdateAmount() {
        GetComponent<TMPro.TextMeshProUGUI>().SetText(amount.ToString());
    }
}
