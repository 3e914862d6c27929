using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Enemy levels, their values and the batches of enemies stages send, read from
/// XMLFiles/EnemyDetails.xml. An enemy's ID is its pool prefab's name.
/// </summary>
public class EnemyDetails : Singleton<EnemyDetails>
{
	Dictionary<int, int> levelValues = new Dictionary<int, int>();
	// batch ID -> enemy ID -> level
	Dictionary<string, Dictionary<string, int>> batches = new Dictionary<string, Dictionary<string, int>>();

	void Awake()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("XMLFiles/EnemyDetails").text);

		foreach (XmlElement level in doc.DocumentElement.GetElementsByTagName("Level"))
		{
			levelValues.Add(int.Parse(level.GetAttribute("number")), int.Parse(level.GetAttribute("value")));
		}
		foreach (XmlElement batch in doc.DocumentElement.GetElementsByTagName("Batch"))
		{
			Dictionary<string, int> enemies = new Dictionary<string, int>();
			foreach (XmlElement enemy in batch.GetElementsByTagName("Enemy"))
			{
				enemies.Add(enemy.GetAttribute("ID"), int.Parse(enemy.GetAttribute("level")));
			}
			batches.Add(batch.GetAttribute("ID"), enemies);
		}
	}

	/// <summary>
	/// A random enemy of the level from the current stage's batch. When the batch has no enemy of
	/// that level, one of its highest level below is sent; null when there is none at all.
	/// </summary>
	public string GetRandomEnemyForLevelOfCurrentBatch(int level)
	{
		Dictionary<string, int> batch = batches[CurrentGame.currentStageProps.EnemyBatchID];

		int bestLevel = 0;
		foreach (int enemyLevel in batch.Values)
		{
			if (enemyLevel <= level && enemyLevel > bestLevel)
			{
				bestLevel = enemyLevel;
			}
		}
		List<string> candidates = new List<string>();
		foreach (KeyValuePair<string, int> enemy in batch)
		{
			if (enemy.Value == bestLevel)
			{
				candidates.Add(enemy.Key);
			}
		}
		return candidates.Count > 0 ? candidates[Random.Range(0, candidates.Count)] : null;
	}

	public int GetValueForEnemyLevel(int level)
	{
		return levelValues[level];
	}

	/// <summary>
	/// The enemy's level, or 0 when no batch has it.
	/// </summary>
	public int GetLevelForEnemy(string enemyID)
	{
		foreach (Dictionary<string, int> batch in batches.Values)
		{
			if (batch.ContainsKey(enemyID))
			{
				return batch[enemyID];
			}
		}
		return 0;
	}
}
