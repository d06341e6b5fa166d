/*
 * Renders one filter entry in a list. SetData stores the filter and its index, then restyles the
 * title, the icons and the background depending on whether the entry has focus and whether the
 * filter is flagged hot. A click reports the stored filter and index through hdlFilterClicked, so
 * SetData has to run and the handler has to be set before the first click.
 */
using System.Collections; using System.Collections.Generic; using System; using UnityEngine; public class ItemFilterItem : MonoBehaviour
{
 private ItemFilterVO mFilter; private int mIndex; public UILabel lblTitle; public UISprite sprFocus; public UISprite sprFocusIcon; public UISprite sprNoFocusIcon; public UISprite sprBg; public UISprite sprTypeIcon; public UISprite sprHotIcon; public Color colNormal; public Color colActive; public Color colFocusBg; public Color colNotFocusBg; public Color colHotNotFocusBg; public Color colIconActive; public Color colIconNormal; public Color colIconHotActive; public Color colIconHotNormal; public Action<ItemFilterVO, int> hdlFilterClicked; public void SetData ( ItemFilterVO filter, bool focus, int index ) { mFilter = filter; mIndex = index; lblTitle . text = mFilter . GetDispName (); sprFocus . gameObject . SetActive ( focus ); if ( ! filter . isHot ) { lblTitle . color = focus ? colActive : colNormal; Utils . SetActive ( sprTypeIcon . gameObject, true ); sprTypeIcon . color = focus ? colIconActive : colIconNormal; Utils . SetActive ( sprHotIcon . gameObject, false ); sprTypeIcon . spriteName = filter . GetSpriteName (); } else { lblTitle . color = colActive; Utils . SetActive ( sprTypeIcon . gameObject, false ); Utils . SetActive ( sprHotIcon . gameObject, true ); sprHotIcon . color = focus ? colIconHotActive : colIconHotNormal; } sprBg . color = focus ? colFocusBg : filter . isHot ? colHotNotFocusBg : colNotFocusBg; Utils . SetActive ( sprFocusIcon . gameObject, focus ); Utils . SetActive ( sprNoFocusIcon . gameObject, ! focus ); }
 protected virtual void OnClick () { hdlFilterClicked ( mFilter, mIndex ); } }
