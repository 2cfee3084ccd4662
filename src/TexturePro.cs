using UnityEngine;
using System.Collections.Generic;

public class TexturePro {
    //lets write a shared texture2d container
    private static TexturePro g_this;
    private Dictionary<string, Texture2D> textureMap=new Dictionary<string, Texture2D>();
	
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
        // The first texture stored under a name wins; a later one is not stored and keeps its own
        // name.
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
            // A cached texture reaches onFinish before LoadTexture returns; otherwise onFinish
            // runs only from the BeginLoadTexture2D callback.
            onFinish(new Texture2DProxy(name, texture));
            return;
        }
        LocalVersion.ResInfo resInfo = ResmgrNative.Instance.verLocal.groups["common"].listfiles[name];
        resInfo.BeginLoadTexture2D((Texture2D tex2, string tag) => 
        {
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
        }

        public void UnLoad()
        {
            // This destroys the same Texture2D held in the cache and by other proxies of this
            // name.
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
