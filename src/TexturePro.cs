/*
 * Caches textures by name in a lazily created singleton and hands them out wrapped in proxies that
 * count, per texture, how many proxies hold it. LoadTexture answers a cache hit at once; on a miss
 * it loads through the "common" group's entry for the name, caches the result and then calls back.
 * Proxies update the shared count when built and unloaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class TexturePro {
    //lets write a shared texture2d container
    private static TexturePro g_this;
    /// <summary>
    /// The first texture stored under a name stays; later adds for that name are ignored.
    /// </summary>
    private Dictionary<string, Texture2D> textureMap=new Dictionary<string, Texture2D>();
    /// <summary>
    /// Live proxy count per texture, shared by every proxy through Instance.
    /// </summary>
    private Dictionary<Texture2D, int> refCount = new Dictionary<Texture2D, int>();
	
	public TexturePro() {
        
	}
    public static TexturePro Instance {
        get { if (g_this == null) { g_this = new TexturePro(); } return g_this; }
    }
    private Texture2D GetTexture(string name)
    {
        if (textureMap.ContainsKey(name)) { return textureMap[name]; }
        return null;
    }
    private void AddTexture2D(string name, Texture2D tex) {
        if (!textureMap.ContainsKey(name))
        {
            textureMap[name] = tex;
            tex.name = name;
        }
    }

    public void LoadTexture(string name, System.Action<ITexure2DProxy> onFinish)
    {
        Texture2D texture = GetTexture(name);
        if (texture!=null)
        {
            onFinish(new Texture2DProxy(name, texture));
            return;
        }
        // Only reached on a cache miss.
        LocalVersion.ResInfo resInfo = ResmgrNative.Instance.verLocal.groups["common"].listfiles[name];
        resInfo.BeginLoadTexture2D((Texture2D tex2, string tag) => 
        {
            // If two loads of one name overlap, the second texture is not cached but its proxy
            // still wraps it.
            AddTexture2D(name, tex2);
            onFinish(new Texture2DProxy(name, tex2));
        });
    }


    public interface ITexure2DProxy
    {
        void UnLoad();
        string name { get; }
        Texture2D tex { get; }
    }

    public class Texture2DProxy:ITexure2DProxy
    {
        public Texture2DProxy(string name,Texture2D tex) {
            this.name = name;
            this.tex = tex;
            if (tex != null)
            {
                int count;
                // TryGetValue leaves count at 0 for an uncounted texture, so the first proxy
                // stores 1.
                TexturePro.Instance.refCount.TryGetValue(tex, out count);
                TexturePro.Instance.refCount[tex] = count + 1;
            }
        }

        public void UnLoad()
        {
            // The Texture2D is destroyed, and dropped from the cache, only when the last proxy
            // holding it is unloaded.
            if (tex == null) { return; }
            Dictionary<Texture2D, int> counts = TexturePro.Instance.refCount;
            int count;
            counts.TryGetValue(tex, out count);
            // With count 3 this stores 2 and clears only this proxy's reference, so unloading the
            // same proxy again returns early.
            if (count > 1) { counts[tex] = count - 1; tex = null; return; }
            counts.Remove(tex);
            Texture2D cached;
            // The entry is removed only if it still maps to this texture, leaving another texture
            // cached under the same name alone.
            if (TexturePro.Instance.textureMap.TryGetValue(name, out cached) && cached == tex)
            {
                TexturePro.Instance.textureMap.Remove(name);
            }
            GameObject.Destroy(tex);
            tex = null;
        }

        public string name {
            get;
            private set;
        }

        public Texture2D tex
        {
            get;
            private set;
        }
    }
}
