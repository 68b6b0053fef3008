using System.Collections.Generic;
using SYSALIN.Objects;
using UnityEngine;

namespace VFX
{
    /// <summary>
    /// Shared helpers for thruster visuals, raycasts and item twinkle effects.
    /// </summary>
    public static class VisualEffectUtils
    {
        public const string SPACEOBJECTS_LAYER_NAME = "SpaceObjects";
        public const string STATICPLATFORM_LAYER_NAME = "StaticPlatform";
        public const string RARITY_ROOT = "Prefabs/Effects/TwinkleEffect_";

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void SetThrusterScaleEffect(float value, Transform transform, float originalZScale)
        {
            var localScale = transform.localScale;
            // Scales length linearly: with an original Z of 2 and a value of 0.25 the thruster
            // becomes 0.5 long.
            var newScaleZ = originalZScale * value;
            localScale.z = newScaleZ;
            transform.localScale = localScale;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void SetThrusterMaterialEffect(
            float value,
            MeshRenderer meshRenderer,
            Color offColor,
            Color onColor,
            int materialID)
        {
            // The off color is always present and the on color is added in proportion to value,
            // both tripled for HDR brightness; at value 0 only the off color shows.
            var target = (Color.HSVToRGB(offColor.Value().h, offColor.Value().s, offColor.Value().b) * offColor.Value().a * 3) +
                         (Color.HSVToRGB(onColor.Value().h, onColor.Value().s, onColor.Value().b) * onColor.Value().a * 3 * value);

            // Reading meshRenderer.material gives the renderer its own material instance, so each
            // thruster is tinted on its own.
            meshRenderer.material.SetColor(materialID, target);
            var emissionColor = meshRenderer.material.GetColor("_EmissionColor");
            var baseColorCached = meshRenderer.material.GetColor("_BaseColor");
            // Alpha is forced to 1 on emission and base color so the thruster never fades out.
            meshRenderer.material.SetColor("_EmissionColor", new Color(emissionColor.r, emissionColor.g, emissionColor.b, 1));
            meshRenderer.material.SetColor("_BaseColor", new Color(baseColorCached.r, baseColorCached.g, baseColorCached.b, 1));
        }

        /// <summary>
        /// Get World Vector3 position based on a raycast with own component mask
        /// </summary>
        /// <param name="firingObject">GameObject transform that is src of the raycast</param>
        /// <param name="maxDistance">Raycast length</param>
        /// <param name="hitSomething">Is the beam colliding with something?</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static Vector3 GetImpactPoint(
            Transform firingObject, 
            float maxDistance, 
            out bool hitSomething)
        {
            return GetImpactPoint(firingObject.position, firingObject.forward, maxDistance, out hitSomething);
        }

        /// <summary>
        /// Get World Vector3 position based on a raycast with own component mask
        /// </summary>
        /// <param name="rayCastPoint">Start position of raycast</param>
        /// <param name="direction">Direction of raycast</param>
        /// <param name="maxDistance">Raycast length</param>
        /// <param name="hitSomething">Is the beam colliding with something?</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static Vector3 GetImpactPoint(
            Vector3 rayCastPoint, 
            Vector3 direction, 
            float maxDistance, 
            out bool hitSomething)
        {
            var spaceObjectsMask = LayerMask.GetMask(SPACEOBJECTS_LAYER_NAME);
            var staticPlatformMask = LayerMask.GetMask(STATICPLATFORM_LAYER_NAME);
            var charactersMask = LayerMask.GetMask("Characters");

            var layerMask = spaceObjectsMask | staticPlatformMask | charactersMask;

            Ray ray = new Ray(rayCastPoint, direction);
            // Layer masks are looked up on every call; only space objects, static platforms and
            // characters can be hit.
            hitSomething = Physics.Raycast(ray, out var hit, maxDistance, layerMask);
            ImpulseEffectsController.DrawDebugRaycast(rayCastPoint, direction, hit);
            // When nothing is hit the point is the default zero vector, so callers must check
            // hitSomething.
            return hit.point;
        }

        /// <summary>
        /// Get a GameObject based a Raycast with own component mask
        /// </summary>
        /// <param name="rayCastPoint">Start position of raycast</param>
        /// <param name="direction">Direction of raycast</param>
        /// <param name="maxDistance">Raycast length</param>
        /// <param name="hitObject">Game Object Hit info</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool GetImpactObject(
            Vector3 rayCastPoint, 
            Vector3 direction, 
            float maxDistance,
            out Transform hitObject)
        {
            var spaceObjectsMask = LayerMask.GetMask(SPACEOBJECTS_LAYER_NAME);
            var staticPlatformMask = LayerMask.GetMask(STATICPLATFORM_LAYER_NAME);
            var charactersMask = LayerMask.GetMask("Characters");
            var layerMask = spaceObjectsMask | staticPlatformMask | charactersMask;

            Ray ray = new Ray(rayCastPoint, direction);
            
            if (Physics.Raycast(ray, out var hit, maxDistance, layerMask))
            {
                hitObject = hit.transform;
                return true;
            }

            hitObject = null;
            return false;
        }

        /// <summary>
        /// Retrieves the closest Transform position in front of the source Transform within a given angle.
        /// </summary>
        /// <param name="source">The source Transform.</param>
        /// <param name="withinAngle">The angle within which to search for positions.</param>
        /// <param name="possiblePositions">The list of possible positions to compare against.</param>
        /// <returns>The closest Transform position within the specified angle, or the source Transform if no positions are found.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static Transform GetClosestPositionInFrontOfTransform(
            Transform source, 
            float withinAngle, 
            List<Transform> possiblePositions)
        {
            var closestDistance = float.MaxValue;
            Transform sourcePosition = null;

            foreach (var position in possiblePositions)
            {
                var direction = (position.position - source.position).normalized;
                var angle = Vector3.Angle(source.forward, direction);

                // The angle is compared strictly, so a position exactly at withinAngle is
                // excluded.
                if (angle < withinAngle)
                {
                    var distance = Vector3.Distance(position.position, source.position);

                    if (distance < closestDistance)
                    {
                        sourcePosition = position;
                        closestDistance = distance;
                    }
                }
            }

            // Falls back to the source itself when the list is empty or no position lies within
            // the angle.
            return sourcePosition == null ? source : sourcePosition;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static GameObject GetItemTwinkleParticlePrefab(CarryableObject carryable)
        {
            // Items with a nonzero EffectiveRip always use the plain "Available" twinkle, whatever
            // their color set.
            if (carryable.EffectiveRip != 0f)
                return LoadEffectPrefab("Available");

            // The item id is capital-cased with spaces turned into underscores to match the color
            // asset name.
            var name = Token.CapitalCase(carryable.ItemId);
            name = name.Replace(" ", "_");
            var res = Resources.Load<GameObject>("Items/Ripper/Colors/" + name);

            if (res == null)
                return LoadEffectPrefab("Available");

            var currentColorExtensibility = res.GetComponent<CosmeticItemColorSet>();
            // The color asset must carry a CosmeticItemColorSet, since the component is used
            // without a null check.
            return LoadEffectPrefab(currentColorExtensibility.twinkleRarity);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        private static GameObject LoadEffectPrefab(string add)
        {
            var res = Resources.Load<GameObject>(RARITY_ROOT + add);

            if (res == null)
            {
                Debug.LogWarning("Unable to load twinkle prefab, ID: " + add);
                // Callers get null when the prefab path does not exist.
                return null;
            }

            return res;
        }
    }
}
