// Stands in for Stan's Assets Google Mobile Ad: the GoogleMobileAdInterface client, its Android controller
// AndroidAdMobController, and the SA.Common.Pattern.Singleton<T> that gives the controller its Instance.
using System;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : class, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}
	}
}

public interface GoogleMobileAdInterface
{
	void InitEditorTesting(bool isEditorTestingEnabled, int fillRate);
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>, GoogleMobileAdInterface
{
	public void InitEditorTesting(bool isEditorTestingEnabled, int fillRate)
	{
		Console.Error.WriteLine("[AdMob] editor testing " + (isEditorTestingEnabled ? "on" : "off") + ", fill rate " + fillRate + "%");
	}
}
