/*
 * Shows one player's colour, number, health and kill count in a HUD panel, reading the player at
 * this panel's fixed index in the active player list each time UpdatePanel is called, and hides
 * the panel when no player has that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHUDPanel : MonoBehaviour
{
	[SerializeField]
	private Image image;
	[SerializeField]
	private int playerIndex;

	[SerializeField]
	private Text playerNumberLabel;
	[SerializeField]
	private Slider hp;
	[SerializeField]
	private Text hpLabel;
	[SerializeField]
	private Text killsLabel;
		
	public void UpdatePanel ()
	{
		if (playerIndex < Ritual.EnvironmentController.ActivePlayers.Count) {
			gameObject.SetActive (true);
			image.color = Ritual.EnvironmentData.PlayerColors [playerIndex];
			// Keeps the player's colour but sets alpha to 0.33 so the panel is translucent.
			image.color = new Color (image.color.r, image.color.g, image.color.b, 0.33f);
			playerNumberLabel.text = "Player " + Ritual.EnvironmentController.ActivePlayers [playerIndex].PlayerNumber;		

			// Zero or negative health shows "DEAD" and hides the slider rather than showing a
			// value.
			if (Ritual.EnvironmentController.ActivePlayers [playerIndex].Health <= 0) {
				hpLabel.text = "DEAD";
				hp.gameObject.SetActive (false);
			} else {
				// "N2" gives two decimals with group separators, so 75.5 shows as "75.50".
				hpLabel.text = Ritual.EnvironmentController.ActivePlayers [playerIndex].Health.ToString ("N2");
				hp.gameObject.SetActive (true);
				hp.value = Ritual.EnvironmentController.ActivePlayers [playerIndex].HealthPercentage;
			}

			killsLabel.text = Ritual.EnvironmentController.ActivePlayers [playerIndex].Kills.ToString ("N0");
		} else {
			gameObject.SetActive (false);
		}
	}
}
