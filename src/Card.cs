/// <summary>
/// One card of the deck. Its chance in drawCard.PickRandomCard is its weight over all weights.
/// </summary>
[System.Serializable]
public class Card
{
    public string cardName;
    public float weight;
}
