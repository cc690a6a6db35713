using UnityEngine;
using System;

public class GlobalTextFormating : MonoBehaviour {//класс для формирования текста нужной длины.
	public static string createTextArray (string text_id, int StringCharsCount){ //разделяет текст на уровни в зависимости от кол-ва символов. disc макс кол-во символов на строке
		
		int NumerOfStrings = 1;
		string text = Language.Get(text_id); // текст взависимости от языка
		string[] SlovaVText = text.Split(' ');
		
		string ToReturnText = " "; // текст, который возвращается
		
		int currentleng = 0; // ширина строки на данный момент
		foreach( string s in SlovaVText)// лупим каждое слово и отслеживаем длину строки и в случае привышения длины разделительного символа - переносим слово на новою строку
		{
		// The test is strictly less than, and spaces are not counted. With a limit of 10, "abcd"
		// and "efgh" fit on one line as 8 characters.
		if (currentleng + s.Length < StringCharsCount)
			{
				// A single space marks that nothing has been added yet, so the first word is not
				// preceded by a space.
				if (ToReturnText != " ")
					ToReturnText = ToReturnText + " " + s;
				else
				{
					ToReturnText = string.Empty;
					ToReturnText += s;
				}
					
				currentleng += s.Length;
			}
			else
			{
				// A wrapped word starts the next line's count. An empty first word keeps the " "
				// marker, and the next word is then written after it without a separator.
				currentleng = s.Length;
				ToReturnText = ToReturnText + "\n" + s;
				NumerOfStrings++;
			}
		}
		return ToReturnText;
		
	}
	
	/// <summary>
	/// Same wrapping as createTextArray, but it takes literal text instead of a language id.
	/// </summary>
	public static string createTextArrayNoGetText (string Text, int StringCharsCount){ //разделяет текст на уровни в зависимости от кол-ва символов. disc макс кол-во символов на строке
		
		int NumerOfStrings = 1;
		string text = Text;
		string[] SlovaVText = text.Split(' ');
		
		string ToReturnText = " "; // текст, который возвращается
		
		int currentleng = 0; // ширина строки на данный момент
		foreach( string s in SlovaVText)// лупим каждое слово и отслеживаем длину строки и в случае привышения длины разделительного символа - переносим слово на новою строку
		{
			if (currentleng + s.Length < StringCharsCount)
			{
				if (ToReturnText != " ")
					ToReturnText = ToReturnText + " " + s;
				else
				{
					ToReturnText = string.Empty;
					ToReturnText += s;
				}
				currentleng += s.Length;
			}
			else
			{
				currentleng = s.Length;
				ToReturnText = ToReturnText + "\n" + s;
				NumerOfStrings++;
			}
		}
		return ToReturnText;
		
	}
	
	public static string createTextArrayWhinN (string text_id){ // функция для обработки текста
		string clarText = Language.Get(text_id); // текст из текстер ресурсов
		string ToReturnText = string.Empty;
		// Splits on the two-character sequence "\n"; an empty part between two of them adds a
		// blank line.
		string[] strings = clarText.Split(new string[] {"\\n"}, StringSplitOptions.None); //разделяем по символу n
		int slsh = 0; // вход в область здвоенного n

		foreach (string s in strings)
		{
			if (s != string.Empty)
			{
				ToReturnText = ToReturnText + s + '\n'; // если string не пустая тогда добавляем пустую строку в конце
				slsh = 0;
			}
			else
			{
				slsh++;
				if (slsh == 1) ToReturnText += '\n'; //если две n, то добавляем пустку строку
			}
			
		}
		return ToReturnText;
	}
	
	public static string createTextArrayWhinEn (string text_id){ // функция для обработки текста
		string clarText = Language.Get(text_id); // текст из текстер ресурсов
		string ToReturnText = string.Empty;
		// Every "|" becomes a line break, and the result always ends with a trailing newline.
		string[] strings = clarText.Split(new char[] {'|'}); //разделяем по символу |
		
		foreach (string s in strings)
		{
				ToReturnText = ToReturnText + s + '\n';
		}
		return ToReturnText;
	}
}
