/// <summary>The namespace of the skill effects; the classes that make them stand in the global namespace.</summary>
namespace ZombieProtect { }
