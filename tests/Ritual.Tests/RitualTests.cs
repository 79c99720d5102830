using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RitualTests
{
    [Fact]
    public void ThePerformerCompletesTheRitualOnTheHighlightedPlatform()
    {
        Game.Start(1);
        RitualPlatform platform = Assert.Single(Game.HighlightedPlatforms());
        RitualSequencePanel panel = Ritual.EnvironmentData.RitualSequencePanel;
        Assert.False(panel.gameObject.activeSelf);
        Game.WalkTo(Game.Player(0), platform.transform.position);
        Assert.True(panel.gameObject.activeSelf);
        FormulaPiece[] pieces = Ritual.EnvironmentController.NextRitual.Pieces;
        Image[] images = Scene.Get<Image[]>(panel, "pieceImages");
        // Each image's sprite is named after its formula piece.
        Assert.Equal(pieces.Select(p => p.ToString()), images.Select(i => i.sprite.name));

        // Indexed by FormulaPiece value, so Z to V must follow the enum's order.
        KeyCode[] keys = { KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V };
        foreach (FormulaPiece piece in pieces)
        {
            Input.PressKey(keys[(int)piece]);
            Game.Run(1);
        }
        Assert.Equal("1", Game.Label(Ritual.EnvironmentData, "ritualsCompletedLabel"));
        Assert.NotEqual(platform, Assert.Single(Game.HighlightedPlatforms()));
        Assert.False(panel.gameObject.activeSelf);
        // One player's 4 s period, less 2% for the completed ritual.
        Assert.Equal(3.92f, Ritual.EnvironmentController.SpawnEnemyAlarm, 3);
    }

    [Fact]
    public void OnThePlatformThePerformersButtonsGoToTheSequenceAndAWrongOneStartsItOver()
    {
        Game.Start(2, isKeyboard: false);
        Player performer = Ritual.EnvironmentController.NextRitualPerformer;
        Game.WalkTo(performer, Assert.Single(Game.HighlightedPlatforms()).transform.position);
        FormulaPiece[] pieces = Ritual.EnvironmentController.NextRitual.Pieces;
        Image[] images = Scene.Get<Image[]>(Ritual.EnvironmentData.RitualSequencePanel, "pieceImages");

        // Button names are the piece name followed by the player number.
        Input.PressButton(pieces[0].ToString() + performer.PlayerNumber);
        Game.Run(1);
        Assert.True(images[0].color.a < 1f);
        // Adding 1 modulo 4 picks a piece other than the one needed, so the sequence starts over
        // and every image goes back to white.
        Input.PressButton((FormulaPiece)(((int)pieces[1] + 1) % 4) + performer.PlayerNumber.ToString());
        Game.Run(1);
        Assert.All(images, i => Assert.Equal(Color.white, i.color));

        Input.SetAxis("RightTrigger1", -1f);
        Input.SetAxis("RightTrigger2", -1f);
        Game.Run(1);
        // Both triggers are held, yet only the non-performer's bullet appears while the performer
        // stands on the platform.
        Assert.NotEqual(performer, Assert.Single(Game.Bullets()).Shooter);
    }
}
