namespace Coefficient.Jade {
  // #################################################################

  public delegate void CodeBlock();

  // #################################################################
  
  public delegate void TryCatchHandler();
}
