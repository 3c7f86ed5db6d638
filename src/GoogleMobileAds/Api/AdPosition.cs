namespace GoogleMobileAds.Api {
  // The following are the positions that a BannerView can be displayed at on
  // the screen.
  public enum AdPosition {
    /// <summary>
    /// Listed order fixes each member's underlying integer value; inserting or reordering changes
    /// them.
    /// </summary>
    Top,            // The top of the screen (horizontally centered).
    Bottom,         // The bottom of the screen (horizontally centered).
    TopLeft,        // The top-left of the screen.
    TopRight,       // The top-right of the screen.
    BottomLeft,     // The bottom-left of the screen.
    BottomRight,    // The bottom-right of the screen.
    Center,         // The center of the screen (horizontally and vertically).
  }
}
