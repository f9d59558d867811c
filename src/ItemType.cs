/// <summary>
/// Kinds of item a block lane slot holds, in the order GameLevel.Block maps '.', 'T', 'S' and 'B'.
/// </summary>
public enum ItemType
{
	Nothing,
	Train,
	SlantTrain,
	Barigade
}
