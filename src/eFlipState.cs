/// <summary>
/// Names four flip states in the order open, closing, closed, opening, valued 0 to 3.
/// </summary>
public enum eFlipState
{
    OPEN,
    CLOSING,
    CLOSED,
    OPENING
}
