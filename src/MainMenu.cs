using UnityEngine;

/// <summary>
/// The main menu; its 1 to 4 player buttons start a new game.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public void StartGame(int playersCount)
    {
        this.gameObject.SetActive(false);
        Ritual.Hud.SetActive(true);

        Ritual.EnvironmentController.StartNewGame(playersCount);

        // Every panel is brought up to date, so slots and counts from an earlier game are hidden
        // or reset.
        for (int i = 0; i < Ritual.EnvironmentData.PlayerHUDPanels.Length; i++)
        {
            Ritual.EnvironmentData.PlayerHUDPanels[i].UpdatePanel();
        }
        Ritual.EnvironmentData.UpdatePanel();
        Ritual.EnvironmentData.RitualSequencePanel.UpdatePanel();
    }
}
