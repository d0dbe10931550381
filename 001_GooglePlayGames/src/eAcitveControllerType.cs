public enum eAcitveControllerType
{
	MAIN,
}
