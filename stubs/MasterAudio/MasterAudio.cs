// Stands in for the DarkTonic MasterAudio plug-in: src only imports its namespace (PetBehaviour.cs) and names none of its
// types, so the namespace holds the plug-in's main class name and nothing more.
namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
	}
}
