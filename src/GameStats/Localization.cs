using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;

namespace GameStats
{
	public class Localization {
		
		public static Dictionary<int, string> phrases; // словарь фраз
		public static Dictionary<string, string> menu; // меню
		
		public static string DetectLanguage() // вернуть язык
		{
			
			return "Russian"; // static
		}
		
		public static void LoadLanguage() // загрузить фразы
		{
			
			// Both dictionaries are rebuilt on each call; a duplicate scores or name key makes Add
			// throw.
			phrases = new Dictionary<int, string>(); //  очк — фраза
			menu = new Dictionary<string, string>(); //  name — текст
			XmlDocument xmlDoc = new XmlDocument(); // файл
			xmlDoc.XmlResolver = null; // не разрешать внешние сущности
			// Falls back to English when the language asset is missing; if that is missing too,
			// LoadXml gets a null reference.
			TextAsset xmlFile = (TextAsset)Resources.Load("Localization/"+DetectLanguage()); // содержимое
			if (!xmlFile) // если содержимое оказалось пустым
				xmlFile = (TextAsset)Resources.Load("Localization/English"); // загрузить английский
			xmlDoc.LoadXml(xmlFile.text); // загрузить содержимое в виде xml-документа
			
			// Only second-level nodes are read, so phrase and menu must be direct children of the
			// root element.
			foreach (XmlNode root in xmlDoc) // map XML node struct in foreach cycle
			{
				foreach (XmlNode o in root)
				{
					if (o.LocalName == "phrase")
						phrases.Add(Convert.ToInt32(o.Attributes["scores"].Value),o.InnerText);
					else if (o.LocalName == "menu")
						menu.Add(o.Attributes["name"].Value,o.InnerText);
				}
			}
			
		}
	}
}
