// Replacement for the two MegaFiers types that MegaModContext names; nothing else uses them.
public class MegaBox3 { }

public class MegaModifiers { }
