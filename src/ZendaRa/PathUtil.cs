/*
 * Layer indices as static ints, and relative data folder paths built by string concatenation. The
 * table and bundle paths both extend the GameData/ root, giving GameData/TableData/ and
 * GameData/Bundles/.
 */
using UnityEngine;

namespace ZendaRa
{
		public class Layer
		{
				public static int Ground = 8;
				public static int Wall = 9;
				public static int Player = 10;
				public static int Enemy = 11;
				public static int PassThrough = 12;
				public static int PlayerProjectile = 13;
				public static int OpponentProjectile = 14;
				public static int AllProjectile = 15;
				public static int PlayerBase = 16;
				public static int EnemyBase = 17;
		}

		public class PathUtil
		{
				private static string GetGameDataPath ()
				{
						return "GameData/";
				}

				public static string GetTableDataPath ()
				{
						return GetGameDataPath () + "TableData/";
				}

				public static string GetBundleDataPath ()
				{
						return GetGameDataPath () + "Bundles/";
				}
		}
}
