namespace solveVio {
  /// <summary>
  /// The kinds of processing that the Mode group offers.
  /// </summary>
  public enum ProcessingModes { EditOnly, AssessEdge, InspectEdge, InspectRibbon }

  /// <summary>
  /// The program's globals.
  /// </summary>
  static class Module1 {
    public static ProcessingModes ProcessingMode;
    // Set by the Edge Settings dialog, so that the next paint of the image processes it again.
    public static bool ForceProcess;
  }
}
