/*
 * Coordinate search dialog: two inputs take x and y, every edit is clamped to 0..511 and written
 * back, and confirm moves the map view to that tile, highlights it and closes the dialog.
 */
using UnityEngine;

public class MapLocateDialog : GUIDialog
{
    public UIInput inpX;
    public UIInput inpY;
    public UILabel lblHint;
    public UILabel lblBtnTitle;
    public UIButton btnConfirm;
    // Use this for initialization
    void Start()
    {
        inpX.value = string.Empty;
        inpY.value = string.Empty;
        lblHint.text = DI18n.T("dialog.search_coordinate_hint");
        lblBtnTitle.text = DI18n.T("button.go_to");

        inpX.activeTextColor = new Color(255f / 255f, 248f / 255f, 202f / 255f, 255f / 255f);
        inpX.caretColor = new Color(255f / 255f, 248f / 255f, 202f / 255f, 255f / 255f);

        inpY.activeTextColor = new Color(255f / 255f, 248f / 255f, 202f / 255f, 255f / 255f);
        inpY.caretColor = new Color(255f / 255f, 248f / 255f, 202f / 255f, 255f / 255f);

        // Every edit revalidates both fields, so invalid text is replaced at once.
        EventDelegate.Add(inpX.onChange, OnCoordInputChange);
        EventDelegate.Add(inpY.onChange, OnCoordInputChange);
    }

    public void SetData(Coord coord)
    {
        inpX.value = coord.x.ToString();
        inpY.value = coord.y.ToString();

        OnCoordInputChange();
    }

    /// <summary>
    /// Inputs are revalidated here; with no current map view nothing happens and the dialog stays
    /// open.
    /// </summary>
    public void OnBtnConfirmClicked()
    {
        int x = ValidInput(inpX);
        int y = ValidInput(inpY);
        if (MapView.Current)
        {
            Coord c = new Coord(x, y);
            // At Lod1 the map switches to Lod0 around the coordinate instead of scrolling to it.
            if (MapView.Current.State == MapView.LodState.Lod1)
            {
                MapView.Current.SwithToLod0ByCoord(c);
            }
            else
            {
                MapView.Current.GoTo(c);
            }
            MapView.Current.ShowHighLight(c);
            CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        }
    }

    void OnCoordInputChange()
    {
        ValidInput(inpX);
        ValidInput(inpY);
    }


    // validate input value
    int ValidInput(UIInput input)
    {
        // Non-numeric text gives 0, numbers are clamped, and the result is written back: "600"
        // becomes "511", "-3" and "abc" become "0".
        int val = 0;
        if (int.TryParse(input.value, out val))
        {
            val = Mathf.Clamp(val, 0, 511);
        }
        input.value = val.ToString();
        return val;
    }
}
