/// <summary>
/// Two kinds of pipe, Ngang and Doc.
/// </summary>
public enum TypeMatCong {
	Ngang,
	Doc
}
