/*
 * Base for platform initializers: Initialize subscribes PlatformNodeAdded to the platform's
 * OnNodeAdded, and Dispose removes it again. Subclasses must set SpacePlatform before calling
 * Initialize.
 */
using System.Runtime.CompilerServices;

public abstract class CompositeSpacePlatformInitializer
{
   public CompositeSpacePlatform SpacePlatform;

   public abstract void PlatformNodeAdded(CompositeSpacePlatformNode node);

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Initialize()
   {
      SpacePlatform.OnNodeAdded += PlatformNodeAdded;
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Dispose()
   {
      SpacePlatform.OnNodeAdded -= PlatformNodeAdded;
   }
}
