using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the next ritual's pieces while its performer stands on the platform, the pieces already
/// performed dimmed.
/// </summary>
public class RitualSequencePanel : MonoBehaviour
{
    private static readonly Color PerformedColor = new Color(1f, 1f, 1f, 0.33f);

    [SerializeField]
    private Image[] pieceImages;

    public void UpdatePanel()
    {
        if (Ritual.EnvironmentController.PlayerInRitualPlatform)
        {
            this.gameObject.SetActive(true);
            RitualSequence ritual = Ritual.EnvironmentController.NextRitual;
            for (int i = 0; i < ritual.Pieces.Length; i++)
            {
                this.pieceImages[i].sprite = Ritual.EnvironmentData.FormulaPieces[(int)ritual.Pieces[i]];
                this.pieceImages[i].color = i < ritual.PerformedPieces ? PerformedColor : Color.white;
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
