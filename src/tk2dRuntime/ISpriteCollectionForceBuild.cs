/*
 * Pairs a check against a given sprite collection with a parameterless ForceBuild call.
 */
namespace tk2dRuntime
{
  public interface ISpriteCollectionForceBuild
  {
    bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
    void ForceBuild();
  }
}
