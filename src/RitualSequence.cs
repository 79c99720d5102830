/*
 * Holds one ritual of four pieces drawn at random and counts how many of them have been performed
 * in order. RitualSequencePanel reads Pieces and PerformedPieces to draw it, and RitualComplete
 * turns true once the count reaches four.
 */
using UnityEngine;

/// <summary>
/// A random sequence of formula pieces, performed in order; a wrong piece starts it over.
/// </summary>
public class RitualSequence
{
    private const int Length = 4;

    private FormulaPiece[] pieces;
    private int performedPieces;

    public RitualSequence()
    {
        this.pieces = new FormulaPiece[Length];
        for (int i = 0; i < Length; i++)
        {
            // Random.Range with int arguments excludes its upper bound, so the + 1 lets Y be
            // drawn. Each of the four pieces is equally likely.
            this.pieces[i] = (FormulaPiece)Random.Range((int)FormulaPiece.A, (int)FormulaPiece.Y + 1);
        }
    }

    public FormulaPiece[] Pieces
    {
        get { return this.pieces; }
    }

    public int PerformedPieces
    {
        get { return this.performedPieces; }
    }

    public bool RitualComplete
    {
        get { return this.performedPieces == this.pieces.Length; }
    }

    public void PerformFormulaPiece(FormulaPiece formulaPiece)
    {
        if (formulaPiece == this.pieces[this.performedPieces])
        {
            this.performedPieces++;
        }
        else
        {
            // Any wrong piece goes back to zero, even one matching the first piece. For sequence A
            // B X Y, the inputs A then A leave 0 performed, not 1.
            this.performedPieces = 0;
        }
    }
}
