// Stand-in for the publisher's "More Games" cross-promotion overlay SDK, own code written from how src/ calls it.

// The two flags the Android back key reads; the host sets them to play the overlay opening and closing.
public static class MoreGamesButton
{
    // True while the overlay is shown.
    public static bool IsMoreGamesOpen { get; set; }

    // Set when the overlay has just closed; the back key handler clears it.
    public static bool MoreGamesJustClosed { get; set; }
}
