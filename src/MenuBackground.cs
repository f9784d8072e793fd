using UnityEngine;

public class MenuBackground : MenuBase
{
    /// <summary>
    /// Indica il nome del menu da attivare quando termina il delay del titolo
    /// </summary>
    public string NextMenu = string.Empty;
    public bool TextureScale = false;
    public ScaleMode TextureScaleMode = ScaleMode.ScaleAndCrop;
    public Texture LogoTexture;
    public float AutoHideDelay = 0f;
    private float TimeLeft = 0f;

    protected override void Start()
    {
        base.Start();
        this.TimeLeft = this.AutoHideDelay;
    }

    protected override void Update()
    {
        base.Update();

        // Follow Delay Title
        if (this.WindowState == eMenuWindowState.Active && this.AutoHideDelay > 0)
        {
            this.TimeLeft -= Time.deltaTime;
            if (this.TimeLeft <= 0)
                this.ActivateMenu(this.NextMenu);
        }

    }

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        if (TextureScale)
        {
            // for source textures that have a non-square aspect ratio, stretch it using the whole screen
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.LogoTexture, TextureScaleMode);
        }else{
            GUILayout.BeginVertical();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Box(this.LogoTexture);
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();
        }
    }
}
