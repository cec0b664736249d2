/*
 * Static entry points that start a texture download or an asynchronous prefab load, each through a
 * fresh loader object.
 */
using System;
using UnityEngine;

namespace JALMENIA.Util
{
    public static class Loader
    {
        //------------------------------------
        // Public Methods 
        //------------------------------------

        public static void LoadWebTexture(string url, Action<Texture2D> callback)
        {
            Models.WWWTextureLoader loader = JALMENIA.Models.WWWTextureLoader.Create();
            // The callback is attached before loading starts, so it is registered before the load
            // is requested.
            loader.OnLoad += callback;
            loader.LoadTexture(url);
        }


        public static void LoadPrefab(string localPath, Action<GameObject> callback)
        {
            Models.PrefabAsyncLoader loader = JALMENIA.Models.PrefabAsyncLoader.Create();
            // As with textures, the callback is subscribed first, then the load at localPath
            // begins.
            loader.ObjectLoadedAction += callback;
            loader.LoadAsync(localPath);
        }
    }
}
