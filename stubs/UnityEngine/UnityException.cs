// Stand-in for Unity's UnityEngine.UnityException: the exception the engine throws on misuse.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
