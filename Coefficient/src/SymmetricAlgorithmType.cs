/// <summary>
/// Names three symmetric cipher choices: Rijndael, DES and RC2.
/// </summary>
public enum SymmetricAlgorithmType {
  Rijndael,
  DES,
  RC2
}
