// The game's scene for the stand-in: the root objects the code finds by name, with their components
// and the inspector values a job needs. All roots are built inactive and wired, then activated.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class Scene
    {
        /// <summary>Sets the scene's wiring rules and builds the scene.</summary>
        public static void Load()
        {
            Engine.SceneLoader = Build;
            Engine.IsSceneSingleton = IsSceneSingleton;
            Engine.StartsInactive = StartsInactive;
            Build();
        }

        private static bool IsSceneSingleton(Type t)
        {
            return t.Name.EndsWith("PanelView", StringComparison.Ordinal) || t.Name.EndsWith("Manager", StringComparison.Ordinal);
        }

        private static bool StartsInactive(Type t)
        {
            return t.Name.EndsWith("PanelView", StringComparison.Ordinal);
        }

        private static void Build()
        {
            var roots = new List<GameObject>();
            Func<string, Type[], GameObject> root = (name, components) =>
            {
                var go = Engine.NewSceneObject(name, false);
                foreach (var c in components) go.AddComponent(c);
                roots.Add(go);
                return go;
            };

            root("CharacterCamera", new[] { typeof(Camera) });
            root("EventSystem", new[] { typeof(EventSystem) });

            foreach (var go in roots) go.SetActive(true);
        }
    }
}
