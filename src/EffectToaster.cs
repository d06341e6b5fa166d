using UnityEngine;

/// <summary>
/// A full-screen effect played for an event, such as opening a chest; each effect is a child
/// named after its EffectToasterType and only that one is shown.
/// </summary>
public class EffectToaster : Toaster
{
    public enum EffectToasterType
    {
        UseChestItem,
    }

    public class EffectToasterInfo : ToasterInfo
    {
        public EffectToasterType effectType;

        public EffectToasterInfo()
        {
            toasterType = ToasterType.Effect;
        }
    }

    public override void Init(ToasterInfo info)
    {
        base.Init(info);
        string effectName = ((EffectToasterInfo)info).effectType.ToString();
        foreach (Transform child in transform)
        {
            Utils.SetActive(child.gameObject, child.name == effectName);
        }
    }
}
