/// <summary>
/// Enemy kinds. Scene builds one model child for each value before Randomize.
/// </summary>
public enum EnemyType
{
    Normal,
    Large,
    Small,
    Spawner,
    Boss,
    Randomize
}
