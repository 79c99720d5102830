using UnityEngine;
using Xunit;

public class RitualTests
{
    [Fact]
    public void SequenceCompletesOnItsOwnPiecesAndStartsOverOnAWrongOne()
    {
        Random.InitState(1);
        RitualSequence ritual = new RitualSequence();

        ritual.PerformFormulaPiece(ritual.Pieces[0]);
        ritual.PerformFormulaPiece((FormulaPiece)(((int)ritual.Pieces[1] + 1) % 4));
        Assert.Equal(0, ritual.PerformedPieces);

        foreach (FormulaPiece piece in ritual.Pieces)
        {
            Assert.False(ritual.RitualComplete);
            ritual.PerformFormulaPiece(piece);
        }
        Assert.True(ritual.RitualComplete);
    }
}
