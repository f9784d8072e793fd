using System;

/// <summary>
/// La fase in corso di un livello
/// </summary>
[Serializable]
public class LevelStep
{
    /// <summary>
    /// La quota in metri da non superare; 0 nessun limite
    /// </summary>
    public float AltLimit;
}
