/*
 * Loads quick-time event definitions from a CSV resource into a dictionary keyed by QTE key, and
 * serves lookups by that key. Init reads the file only once; later calls return early because the
 * dictionary already exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class QTEAnalyser 
{
	public Dictionary<string, QTEStructure> m_QTECollectoin;
	private QTEventManager m_QTEManager;

	public QTEAnalyser () 
	{
	}

	public void Init(QTEventManager a_QTEManager)
	{
		if (m_QTECollectoin != null)
		{
			return;
		}

        CSVReader reader = new CSVReader("QTEvents/QTEventDefinations", XMLReaderBase.eParserType.RESOURCE);
        string rawData = reader.GetRawData();
		string[] rows = rawData.Split('\n');

		m_QTECollectoin = new Dictionary<string, QTEStructure>();

		// Row 0 is a header and is skipped. The first row with an empty first column ends parsing,
		// so rows after a blank line are ignored. The columns are key, swipe direction, lifetime,
		// progress value, a YES depletion flag, depletion rate, time to init, action and curve
		// type; floats are parsed with the invariant culture.
		for (int index = 1; index < rows.Length; ++index)
		{
			QTEStructure a_structure =  new QTEStructure();
			string[] cols = rows[index].Split(',');
			
			if (cols[0] == string.Empty)
			{
				break;
			}

			a_structure.QTEKey = cols[0];
			a_structure.SwipeDirection = Strings.ParseEnum<FingerGestures.SwipeDirection>(default(FingerGestures.SwipeDirection), cols[1]);
			a_structure.LifeTime = float.Parse(cols[2], CultureInfo.InvariantCulture);
			a_structure.ProgressValue = float.Parse(cols[3], CultureInfo.InvariantCulture);
			a_structure.DepletionStatus = cols[4] == "YES" ? true : false;
			a_structure.DepletionRate = float.Parse(cols[5], CultureInfo.InvariantCulture);
			a_structure.TimeToInit = float.Parse(cols[6], CultureInfo.InvariantCulture);
			a_structure.Action = Strings.ParseEnum<eCharacterState>(eCharacterState.None, cols[7]);
			a_structure.CurveType = cols[8];

			// Dictionary.Add throws on a duplicate key, so each key in the file must be unique.
			m_QTECollectoin.Add(a_structure.QTEKey, a_structure);
		}
	}

	public void AddQTE(QTEStructure qstruct)
	{
		// Ignores calls made before Init, and structures whose key is null, empty or "None". A
		// duplicate key still throws.
		if (m_QTECollectoin == null || qstruct == null || qstruct.QTEKey == null || qstruct.QTEKey == "None" || qstruct.QTEKey == string.Empty)
		{
			return;
		}

		m_QTECollectoin.Add(qstruct.QTEKey, qstruct);
	}
	
	public QTEStructure RequestQTE(string a_QTName)
	{
		// Init must have run first. An unknown name returns null.
		if (m_QTECollectoin.ContainsKey(a_QTName))
		{
			return m_QTECollectoin[a_QTName];
		}

		return null;
	}
}
