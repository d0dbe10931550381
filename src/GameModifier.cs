using System;

/// <summary>
/// A fight modifier, built from "type,param" (an eGameModifiers name and a number; an empty
/// param is 0).
/// </summary>
public class GameModifier
{
	public eGameModifiers type = eGameModifiers.NONE;
	public float param = 0f;

	public GameModifier(string data)
	{
		string[] values = data.Split(',');
		string typeName = values[0].Trim();
		if(typeName.Length > 0 && Utility.CanParseEnum<eGameModifiers>(typeName))
		{
			type = (eGameModifiers)Enum.Parse(typeof(eGameModifiers), typeName);
		}
		if(values.Length > 1 && values[1].Trim().Length > 0)
		{
			param = Globals.ConvertToFloat(values[1].Trim());
		}
	}
}
