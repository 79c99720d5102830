/// <summary>
/// The four ritual pieces. Scene names one sprite after each value.
/// </summary>
public enum FormulaPiece
{
    A,
    B,
    X,
    Y
}
