using System;
using System.Collections.Generic;
using UnityEngine;
using expression.fundation.tools;

public class NGUIRichText : MonoBehaviour
{
    /// <summary>
    /// Grows buffer to hold at least count elements, copying the old contents to the front of a new
    /// array; a buffer that is already large enough is left untouched, so it never shrinks. The
    /// parse helpers pass the same arrays in again and again, so entries from an earlier call can
    /// remain past the valid count. Example: a length-6 buffer asked for 12 becomes a new length-12
    /// array whose first 6 entries are the old ones.
    /// </summary>
    private static void Malloc<T>(ref T[] buffer, int count)
    {
        int num = ((buffer != null) ? buffer.Length : 0);
        if (num >= count)
        {
            return;
        }
        T[] array = new T[count];
        if (buffer != null)
        {
            Array.Copy(buffer, array, num);
        }
        buffer = array;
    }
    /// <summary>
    /// Name of the m_Fonts font that the NGUIText state was last set up with. UpdateLabelWithScope
    /// skips font setup while scopes ask for the same name, and PrepareLabel resets it to null
    /// before a layout pass.
    /// </summary>
    private string _usedFontNames;
    /// <summary>
    /// Pending markup waiting for Update. Append adds to it, RequestText replaces it, and Update
    /// empties it once it parses into at least one scope.
    /// </summary>
    [SerializeField]
    [TextArea(4, 10)]
    private string _labelAttr;
    /// <summary>
    /// Set by Append and cleared by RequestText. While false, Update first destroys and removes the
    /// existing scopes before parsing, so the new markup replaces the old; while true, parsed
    /// scopes are laid out after the existing ones.
    /// </summary>
    private bool validateAllScopes;
    /// <summary>
    /// True while a RequestText or Append call waits for Update; Awake then leaves _labelAttr and
    /// the enabled state alone, and Update clears it when it finishes.
    /// </summary>
    private bool validateAt;
    /// <summary>
    /// Layout width in widget units. It is both the line width that scope margins are taken from
    /// and the base for percentage arguments in the markup.
    /// </summary>
    public int m_Width;
    /// <summary>
    /// Lower bound for totalHeight, so the widget and collider keep at least this height even when
    /// the content is shorter or empty.
    /// </summary>
    public int m_MinHeight;
    /// <summary>
    /// Templates cloned for text, sprite and bar scopes. OnInit hides them and sets their pivots to
    /// top-left, so each clone is placed by its top-left corner and has to be switched on after
    /// cloning.
    /// </summary>
    public UILabel m_LabelPrefab;
    public UISprite m_SpritePrefab;
    public UISlider m_SliderPrefab;
    /// <summary>
    /// Fonts that markup can select by name. UpdateLabelWithScope matches a scope's font argument
    /// against Font.name when measuring, while GetFont matches it against the entries of
    /// Font.fontNames when labels are rendered.
    /// </summary>
    public Font[] m_Fonts;
    /// <summary>
    /// Laid-out scopes in display order. The list is serialized, so Awake can find scopes that
    /// already exist and then discards _labelAttr instead of parsing it.
    /// </summary>
    [SerializeField]
    private List<ContentScope> _scopes;
    /// <summary>
    /// UIWidget on the same object, looked up by OnInit; when present it receives the content width
    /// and height, otherwise UpdateLocalBounds sizes a BoxCollider instead.
    /// </summary>
    private UIWidget _widget;

    /// <summary>
    /// True when the label prefab uses a TrueType font set to stay crisp at every scale;
    /// UpdateLabelWithScope then takes the pixel density from the prefab's UIRoot.
    /// </summary>
    private bool keepCrisp
    {
        get
        {
            if ((m_LabelPrefab == null))
            {
                return (false);
            }
            return (m_LabelPrefab.trueTypeFont != null && m_LabelPrefab.keepCrispWhenShrunk != 0 && m_LabelPrefab.keepCrispWhenShrunk == UILabel.Crispness.Always);
        }
    }

    /// <summary>
    /// Returns the first font in m_Fonts whose fontNames list contains the given name exactly,
    /// skipping null slots, or null when none matches; RenderP then leaves the label's own font in
    /// place. m_Fonts has to be assigned.
    /// </summary>
    private Font GetFont(string font)
    {
        for (int i = 0; (i < m_Fonts.Length); i++)
        {
            if ((m_Fonts[i] != null))
            {
                for (int j = 0; (j < m_Fonts[i].fontNames.Length); j++)
                {
                    if ((m_Fonts[i].fontNames[j] == font))
                    {
                        return m_Fonts[i];
                    }
                }
            }
        }
        return (null);
    }

    /// <summary>
    /// Loads the static NGUIText state with the settings of one text scope, so the wrap and size
    /// calls in ContentScope.Validate measure with its font size, spacing and font. A null scope, a
    /// non-text scope or a missing label prefab leaves the state as it is. Update calls
    /// PrepareLabel before the first scope gets here, which loads the remaining state from the
    /// label prefab, and only the fields set below are changed afterwards.
    /// </summary>
    private void UpdateLabelWithScope(ContentScope scope)
    {
        if ((null == m_LabelPrefab || scope == null) || scope.contentType != ContentType.p)
        {
            return;
        }

        // Markup is already stripped from the text, so NGUI's own color and style codes are
        // switched off for measuring.
        NGUIText.encoding = false;
        NGUIText.fontSize = scope.fontSize;
        NGUIText.spacingX = (int)scope.spacingX;
        NGUIText.spacingY = (int)scope.spacingY;
        // An empty font argument counts as none, so it compares equal to the null cached name.
        string text = !string.IsNullOrEmpty(scope.font) ? scope.font : null;
        bool flag = false;
        // Font setup is redone only when the requested name differs from the cached one and
        // m_Fonts is not empty. Example: two scopes in a row without a font argument both see
        // null, so the second skips this block and measures with the fonts chosen for the first.
        if (_usedFontNames != text && m_Fonts.Length > 0)
        {
            flag = true;
            _usedFontNames = null;
            // Start from the label prefab's own fonts; a match in m_Fonts below replaces them with
            // that font and drops the bitmap font.
            UIFont uiFont = m_LabelPrefab.bitmapFont;
            Font font = m_LabelPrefab.trueTypeFont;
            int num;
            for (num = 0; (num < m_Fonts.Length); num = (num + 1))
            {
                if ((m_Fonts[num] != null) && (m_Fonts[num].name == text))
                {
                    font = m_Fonts[num];
                    uiFont = null;
                    // The cache only records names that matched, so an unmatched name leaves it
                    // null and is looked up again when the next scope asks for it.
                    _usedFontNames = text;
                    break;
                }
            }
            // Whether a TrueType font is in use; the crisp pixel density below applies only then.
            bool flag2 = (null != font);
            if ((null != uiFont))
            {
                NGUIText.bitmapFont = uiFont;
                // Follows the bitmap font's replacement chain to its last font, which is the one
                // measured with.
                while (true)
                {
                    UIFont replacement = NGUIText.bitmapFont.replacement;
                    if ((replacement == null))
                    {
                        break;
                    }
                    NGUIText.bitmapFont = replacement;
                }
                // A dynamic UIFont measures with its underlying Unity font, so that font goes into
                // the dynamic slot and the bitmap slot is cleared.
                if (NGUIText.bitmapFont.isDynamic)
                {
                    NGUIText.dynamicFont = NGUIText.bitmapFont.dynamicFont;
                    NGUIText.bitmapFont = null;
                }
                else
                {
                    NGUIText.dynamicFont = null;
                }
            }
            else
            {
                NGUIText.dynamicFont = font;
                NGUIText.bitmapFont = null;
            }
            if ((flag2 && keepCrisp))
            {
                UIRoot root = m_LabelPrefab.root;
                if ((null != root))
                {
                    NGUIText.pixelDensity = (!(root != null)) ? 1f : root.pixelSizeAdjustment;
                }
            }
        }
        // flag tells NGUIText.Update whether the font was set up again in this call.
        NGUIText.Update(flag);
    }

    /// <summary>
    /// Plain text of the content: the text of the text scopes in order, with a newline after scopes
    /// whose fill argument was true; sprites, bars and objects add nothing. Example: a text scope
    /// Hi with fill=true, a sprite, then a text scope there give Hi, a newline, then there.
    /// </summary>
    public string LabelStrip
    {
        get
        {
            string text = string.Empty;
            if ((this._scopes != null))
            {
                for (int i = 0; (i < this._scopes.Count); i = (i + 1))
                {
                    NGUIRichText.ContentScope scope = this._scopes[i];
                    if (scope.contentType != ContentType.p)
                    {
                        continue;
                    }
                    text += scope.content;
                    if (scope.lineBreakAfter)
                    {
                        text += "\n";
                    }
                }
            }
            return (text);
        }
    }
    /// <summary>
    /// Clones a scene object and parents the clone to this transform at unit scale. A res starting
    /// with '/' is a path walked from this transform: each segment names a direct child, '..' moves
    /// to this transform's parent whatever segments came before, and a missing child ends the walk
    /// with no result. Any other res is looked up with GameObject.Find. Example: '/../Icons/Star'
    /// goes to the parent, then its child Icons, then that child's child Star. Returns the clone,
    /// or null when nothing is found.
    /// </summary>
    public GameObject GetObjectCopy(string res, bool active)
    {
        GameObject gameObject = null;
        if ((!string.IsNullOrEmpty(res)))
        {
            if ((res[0] == '/'))
            {
                string[] array = res.Substring(1).Split(new char[]
				{
					'/'
				});
                Transform transform = base.transform;
                for (int i = 0; (i < array.Length); i++)
                {
                    if ((array[i] == ".."))
                    {
                        transform = base.transform.parent;
                    }
                    else
                    {
                        Transform transform2 = null;
                        for (int j = 0; (j < transform.childCount); j = (j + 1))
                        {
                            Transform child = transform.GetChild(j);
                            if ((child.gameObject.name == array[i]))
                            {
                                transform2 = child;
                                break;
                            }
                        }
                        transform = transform2;
                    }
                    if ((null == transform))
                    {
                        break;
                    }
                }
                if ((null != transform))
                {
                    gameObject = transform.gameObject;
                }
            }
            else
            {
                gameObject = GameObject.Find(res);
            }
        }
        if ((gameObject != null))
        {
            // With active false the clone keeps the source's active state, since SetActive is only
            // called to switch it on.
            GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
            gameObject2.transform.parent = base.transform;
            gameObject2.transform.localScale = Vector3.one;
            if (active)
            {
                gameObject2.SetActive(active);
            }
            gameObject = gameObject2;
        }
        return (gameObject);
    }
    /// <summary>
    /// Clones the GameObject of a prefab component, parents the clone to this transform at unit
    /// scale and returns the matching component on the clone, or default when the prefab is
    /// missing. The prefabs are hidden by OnInit, so with active false the clone stays hidden too.
    /// </summary>
    public T GetCopy<T>(T prefab, bool active = true) where T : Component
    {
        if ((!prefab))
        {
            return (default(T));
        }
        GameObject gameObject = UnityEngine.Object.Instantiate(prefab.gameObject) as GameObject;
        gameObject.transform.parent = base.transform;
        gameObject.transform.localScale = Vector3.one;
        if ((active))
        {
            gameObject.gameObject.SetActive(active);
        }
        T component = gameObject.GetComponent<T>();
        return (component);
    }
    /// <summary>
    /// Destroys a copy made by GetObjectCopy and ignores null; Unity carries out the destruction at
    /// the end of the frame, so the object still exists until then.
    /// </summary>
    public void RemoveObjectCopy(GameObject go)
    {
        if ((go != null))
        {
            GameObject.Destroy(go);
        }
    }
    /// <summary>
    /// Destroys the whole GameObject of a copy made by GetCopy, not just the component.
    /// </summary>
    public void RemoveCopy<T>(T t) where T : Component
    {
        if ((t != null))
        {
            GameObject.Destroy(t.gameObject);
        }
    }
    /// <summary>
    /// Prepares the templates and the own widget before any layout. The prefabs are hidden so only
    /// clones show, and their pivots are set to top-left, so positions computed in the render
    /// methods are top-left corners; ClampContent keeps labels at the size given to them. The
    /// widget starts one unit high until UpdateLocalBounds sets the content height.
    /// </summary>
    private void OnInit()
    {
        if (m_LabelPrefab)
        {
            m_LabelPrefab.gameObject.SetActive(false);
            m_LabelPrefab.pivot = UIWidget.Pivot.TopLeft;
            m_LabelPrefab.overflowMethod = UILabel.Overflow.ClampContent;
        }
        if (m_SpritePrefab)
        {
            m_SpritePrefab.gameObject.SetActive(false);
            m_SpritePrefab.pivot = UIWidget.Pivot.TopLeft;
        }
        if (m_SliderPrefab)
        {
            if (m_SliderPrefab.foreground)
            {
                // Slider parts are anchored at the slider origin, which RenderBar relies on when
                // it offsets the background against the foreground.
                m_SliderPrefab.foreground.pivot = UIWidget.Pivot.TopLeft;
                m_SliderPrefab.foreground.transform.localPosition = Vector3.zero;
            }
            if (m_SliderPrefab.background)
            {
                m_SliderPrefab.background.pivot = UIWidget.Pivot.TopLeft;
                m_SliderPrefab.background.transform.localPosition = Vector3.zero;
            }
            m_SliderPrefab.gameObject.SetActive(false);
        }
        if (!_widget)
        {
            _widget = GetComponent<UIWidget>();
        }
        if (_widget)
        {
            _widget.pivot = UIWidget.Pivot.TopLeft;
            _widget.width = m_Width;
            _widget.autoResizeBoxCollider = true;
            _widget.height = 1;
            _widget.hideIfOffScreen = false;
        }
    }
    /// <summary>
    /// Decides at start whether parsing is needed. Without a pending request, serialized scopes
    /// take precedence over _labelAttr, which is then discarded, and the component stays enabled
    /// only when there is markup to parse. When nothing is to be parsed, click handlers are wired
    /// on the scopes that already exist.
    /// </summary>
    private void Awake()
    {
        OnInit();
        if ((!this.validateAt))
        {
            int num = this.scopeCount;
            if ((num > 0))
            {
                this._labelAttr = string.Empty;
            }
            base.enabled = (!string.IsNullOrEmpty(this._labelAttr));
        }
        if ((!base.enabled))
        {
            ValidateEvent();
        }
    }
    /// <summary>
    /// Does the work queued by RequestText or Append. When the content is to be replaced and old
    /// scopes exist, they are destroyed and removed and the method returns while the component
    /// stays enabled, so parsing happens on the next frame. Otherwise the markup is parsed, the
    /// label state prepared, the new scopes laid out after any kept ones and rendered, and the
    /// widget resized; the component then disables itself.
    /// </summary>
    private void Update()
    {

        if ((!this.validateAllScopes) && this._scopes != null && this._scopes.Count > 0)
        {
            this.DontRender(this._scopes);
            this._scopes.Clear();
            return;
        }
        if ((!string.IsNullOrEmpty(this._labelAttr)))
        {
            LinkedList<RichTextSetting> linkedList = null;
            string text;
            // settings collects the color and style ranges found in the markup, as offsets in the
            // stripped text, for RenderScopes to hand to the text scopes.
            List<ContentScope> list = ParseText(this._labelAttr, out text, this, ref linkedList);
            if ((list != null && list.Count > 0))
            {
                // PrepareLabel has to run before Validate, because the measuring in
                // ContentScope.Validate reads the NGUIText state it loads.
                this.PrepareLabel();
                this.Validate(list);
                this.RenderScopes(list, linkedList);
                this.UpdateLocalBounds();
                // Markup that parses to no scopes stays in _labelAttr.
                this._labelAttr = string.Empty;
            }
        }

        // Click handlers are wired only while playing, once the labels exist.
        if ((Application.isPlaying))
        {
            this.ValidateEvent();
        }
        base.enabled = false;
        this.validateAt = false;
    }
    /// <summary>
    /// Queues markup to be added after the current content; empty text is ignored. Text appended
    /// several times before the next Update is parsed as one string, so a tag can span the calls.
    /// </summary>
    public void Append(string text)
    {
        if ((string.IsNullOrEmpty(text)))
        {
            return;
        }
        this._labelAttr += text;
        this.validateAllScopes = true;
        base.enabled = true;
        this.validateAt = true;
    }
    /// <summary>
    /// Queues markup that replaces the current content; Update removes the old scopes one frame
    /// before parsing the new ones. Null or empty text still removes the content, and the component
    /// then disables itself.
    /// </summary>
    public void RequestText(string text)
    {
        this._labelAttr = text;
        this.validateAllScopes = false;
        base.enabled = true;
        this.validateAt = true;
    }
    /// <summary>
    /// True when no markup is queued and the component is disabled. Markup that parsed to no scopes
    /// stays queued and keeps this false.
    /// </summary>
    public bool isIdle
    {
        get
        {
            return string.IsNullOrEmpty(this._labelAttr) && !base.enabled;
        }
    }

    public int contentCount { get { return scopeCount; } }

    public int scopeCount
    {
        get
        {
            return (this._scopes != null) ? this._scopes.Count : 0;
        }
    }

    /// <summary>
    /// Position of the scope in the list, or -1 for null, an empty list or a scope that is not in
    /// it.
    /// </summary>
    public int IndexOfScope(ContentScope scope)
    {
        if ((scope == null) || (this.scopeCount == 0))
        {
            return (-1);
        }
        return (this._scopes.IndexOf(scope));
    }

    public ContentScope ScopeAt(int i)
    {
        if ((this._scopes == null) || (i < 0) || (i >= this._scopes.Count))
        {
            return null;
        }
        else
            return (_scopes[i]);
    }
    /// <summary>
    /// Searches forward from the entry after scope for the first scope the filter accepts; a null
    /// filter accepts any scope. A null scope, or one not in the list, starts the search at index
    /// 0, because IndexOf gives -1 and one is added.
    /// </summary>
    public ContentScope FindNextScope(IFilter<ContentScope> filter, ContentScope scope)
    {
        if (this.scopeCount == 0)
        {
            return (null);
        }
        int num = (scope == null) ? 0 : (this._scopes.IndexOf(scope) + 1);
        for (int i = num; (i < this._scopes.Count); i = (i + 1))
        {
            ContentScope current = this._scopes[i];
            if ((filter == null) || filter.FilterTarget(current))
            {
                return (current);
            }
        }
        return (null);
    }

    /// <summary>
    /// Searches backward from the entry before scope; a null scope starts at the last entry.
    /// Example: with scope at index 3 the entries 2, 1 and 0 are tested. A scope not in the list
    /// gives a start of -2, so nothing is found.
    /// </summary>
    public ContentScope FindPrevScope(IFilter<ContentScope> filter, ContentScope scope)
    {
        if (this.scopeCount == 0)
        {
            return (null);
        }
        int num = -1;
        if (scope != null)
        {
            num = this._scopes.IndexOf(scope) - 1;
        }
        if (scope == null)
        {
            num = this._scopes.Count - 1;
        }
        for (int i = num; (i >= 0); i = (i - 1))
        {
            ContentScope current = this._scopes[i];
            if ((filter == null) || filter.FilterTarget(current))
            {
                return (current);
            }
        }
        return (null);
    }

    /// <summary>
    /// Collects the accepted scopes in order into a new list, which is empty rather than null when
    /// nothing matches.
    /// </summary>
    public List<ContentScope> FindScopes(IFilter<ContentScope> filter)
    {
        List<ContentScope> list = new List<ContentScope>();
        if (this.scopeCount > 0)
        {
            for (int i = 0; (i < this._scopes.Count); i = (i + 1))
            {
                ContentScope current = this._scopes[i];
                if ((filter == null) || filter.FilterTarget(current))
                {
                    list.Add(current);
                }
            }
        }
        return (list);
    }
    /// <summary>
    /// Removes the scope at i, destroys its widget copies and re-lays out and re-renders the scopes
    /// from i on, since their positions depend on the removed one. Returns false for an index
    /// outside the list.
    /// </summary>
    public bool RemoveConentScopeAt(int i)
    {
        if ((this._scopes == null) || (i < 0) || (i >= this._scopes.Count))
        {
            return (false);
        }
        ContentScope scope = this._scopes[i];
        this._scopes.RemoveAt(i);
        scope.DontRender(this);
        this.ValidateFrom(i);
        return (true);
    }

    /// <summary>
    /// Removes up to count scopes starting at from, clamped to the end of the list, and returns how
    /// many went. Removal runs from the highest index down, so the indices still to be removed stay
    /// valid. Example: from 2 and count 3 with 4 scopes remove indices 3 then 2 and return 2; a
    /// count of zero or less removes nothing.
    /// </summary>
    public int RemoveContentScopeFrom(int from, int count)
    {
        if ((this._scopes == null) || (from < 0) || (from >= this._scopes.Count))
        {
            return (0);
        }
        int num = 0;
        int num2 = Mathf.Min(from + count, this._scopes.Count) - 1;
        for (int i = num2; (i >= from); i = (i - 1))
        {
            ContentScope scope = this._scopes[i];
            this._scopes.RemoveAt(i);
            scope.DontRender(this);
            num++;
        }
        this.ValidateFrom(from);
        return (num);
    }
    /// <summary>
    /// Destroys the widget copies of all scopes and empties the list, without resizing the widget
    /// or collider.
    /// </summary>
    public void Clear()
    {
        if (this._scopes == null)
        {
            return;
        }
        for (int i = this._scopes.Count - 1; (i >= 0); i = (i - 1))
        {
            this._scopes[i].DontRender(this);
        }
        this._scopes.Clear();
    }

    /// <summary>
    /// Removes every scope the filter accepts, scanning from the end, and returns the count; a null
    /// filter removes nothing. num ends at the lowest removed index and layout is redone from
    /// there; when nothing matched it stays at the list length and ValidateFrom does nothing.
    /// </summary>
    public int RemoveContentScopeFromEnd(IFilter<ContentScope> filter)
    {
        if ((this._scopes == null) || (filter == null))
        {
            return (0);
        }
        int num = this._scopes.Count;
        int num2 = 0;
        for (int i = num - 1; (i >= 0); i = (i - 1))
        {
            ContentScope scope = this._scopes[i];
            if ((filter.FilterTarget(scope)))
            {
                this._scopes.RemoveAt(i);
                scope.DontRender(this);
                num2++;
                num = i;
            }
        }
        ValidateFrom(num);
        return (num2);
    }

    /// <summary>
    /// Removes every scope the filter accepts, like RemoveContentScopeFromEnd, but first collects
    /// their indices in ascending order and then removes them from the highest down. The last one
    /// removed is the lowest, so num is where layout restarts. Example: matches at 1 and 4 remove
    /// 4, then 1, then lay out again from 1.
    /// </summary>
    public int RemoveContentScopeFromBegin(IFilter<ContentScope> filter)
    {
        if ((this._scopes == null) || (filter == null))
        {
            return (0);
        }
        List<int> list = new List<int>();
        int num = 0;
        int num2 = 0;
        for (int i = 0; (i < this._scopes.Count); i = (i + 1))
        {
            ContentScope scope = this._scopes[i];
            if ((filter.FilterTarget(scope)))
            {
                list.Add(i);
            }
        }
        if ((list.Count > 0))
        {
            for (int j = list.Count - 1; (j >= 0); j = (j - 1))
            {
                num = list[j];
                ContentScope scope2 = this._scopes[num];
                this._scopes.RemoveAt(num);
                scope2.DontRender(this);
                num2++;
            }
            this.ValidateFrom(num);
        }
        return (num2);
    }
    /// <summary>
    /// Applies the laid-out size. With a UIWidget, the widget gets m_Width by totalHeight rounded
    /// up, and its collider follows through the autoResizeBoxCollider set in OnInit; without one, a
    /// BoxCollider on this object is fitted to LocalBounds in local space.
    /// </summary>
    private void UpdateLocalBounds()
    {

        if ((_widget))
        {
            _widget.width = m_Width;
            _widget.height = Mathf.CeilToInt(totalHeight);
        }
        else
        {
            BoxCollider boxCollider = GetComponent<Collider>() as BoxCollider;
            if ((boxCollider))
            {
                Bounds bounds = LocalBounds(base.transform);
                boxCollider.center = bounds.center;
                boxCollider.size = bounds.size;
            }
        }
    }
    /// <summary>
    /// Clears the font cache and has the label prefab load its font, size and other settings into
    /// NGUIText, giving UpdateLabelWithScope a base to change per scope.
    /// </summary>
    private void PrepareLabel()
    {
        _usedFontNames = null;
        if ((m_LabelPrefab))
        {
            m_LabelPrefab.PrepareNGUIText();
        }
    }
    /// <summary>
    /// Lays out a batch of scopes. When scopes is the stored list itself, layout restarts at index
    /// 0 with no predecessor; otherwise the batch follows the last stored scope, which serves as
    /// its predecessor, and is then added to the list. Horizontal layout runs scope by scope first,
    /// because each scope starts where the one before it ends. Example: with 3 stored scopes a new
    /// batch starts at i = 3 with the stored scope at index 2 as prev.
    /// </summary>
    private void Validate(List<ContentScope> scopes)
    {
        if ((_scopes == null))
            _scopes = new List<ContentScope>();
        int i = ((scopes == _scopes) ? 0 : _scopes.Count);
        ContentScope prev = ((i <= 0) ? null : _scopes[i - 1]);
        ContentScope cur = null;
        for (int j = 0; j < scopes.Count; j++)
        {
            cur = scopes[j];
            cur.Validate(this, prev);
            prev = cur;
        }
        if ((scopes != _scopes))
        {
            _scopes.AddRange(scopes);
        }
        // Vertical positions start from the first new index; UpdateScopePositionFrom may move back
        // to where a shared line begins.
        UpdateScopePositionFrom(i);
    }

    /// <summary>
    /// Re-measures the scopes from from on, recomputes vertical positions, re-renders those that
    /// were rendered before and resizes the widget. An index outside the list does nothing.
    /// PrepareLabel is not called here, so measuring uses whatever NGUIText state is current.
    /// </summary>
    public void ValidateFrom(int from)
    {
        if ((this._scopes == null) || (from < 0) || (this._scopes.Count <= from))
        {
            return;
        }
        ContentScope prev = ((from <= 0) ? null : this._scopes[from - 1]);
        for (int i = from; (i < this._scopes.Count); i = (i + 1))
        {
            ContentScope cur = this._scopes[i];
            cur.Validate(this, prev);
            prev = cur;
        }
        // Positions need the heights just measured and rendering needs the positions, so the three
        // steps run in this order.
        this.UpdateScopePositionFrom(from);
        for (int j = from; (j < this._scopes.Count); j = (j + 1))
        {
            ContentScope scope = this._scopes[j];
            if (scope.isValidated)
            {
                // Render gets null settings, so text scopes keep the style ranges they already
                // hold.
                scope.Render(this, null);
            }
        }
        this.UpdateLocalBounds();
    }
    /// <summary>
    /// Attaches or clears click handlers on the widgets of the stored scopes according to their
    /// links.
    /// </summary>
    private void ValidateEvent()
    {
        if (this._scopes != null)
        {
            for (int i = 0; (i < this._scopes.Count); i = (i + 1))
            {
                this._scopes[i].ValidateEvent(this);
            }
        }
    }
    /// <summary>
    /// Assigns positionY to the scopes from from on, in two passes, and returns false for an
    /// out-of-range from. The first pass, from the end down to from, gives scopes that share a
    /// visual line one line height: for each inline scope it walks back through the single-line
    /// inline scopes before it to the scope where that line starts, takes the largest height, and
    /// writes it back as their last-line height and its first-line height. That start can lie
    /// before from, so index moves down to it. The second pass stacks the scopes downward from
    /// index.
    /// </summary>
    private bool UpdateScopePositionFrom(int from)
    {
        if ((this._scopes == null) || (from < 0) || (from >= this._scopes.Count))
        {
            return (false);
        }

        ContentScope prev = null;
        ContentScope cur = null;
        int index = from;
        for (int j = _scopes.Count - 1; j >= index; j--)
        {
            cur = this._scopes[j];
            // A scope that is not inline starts a new line, and the first scope has nothing before
            // it to share with.
            if (!cur.isInline || j == 0)
            {
                continue;
            }
            float h = cur.firstLineHeight;
            int t = j - 1;
            for (; t >= 0; t--)
            {
                prev = this._scopes[t];
                h = Mathf.Max(h, prev.lastLineHeight);
                // Stop at the start of the chain: index 0, a scope that begins its own line, or a
                // multi-line scope whose last line is the shared one; its height is already in h.
                if (t == 0 || !prev.isInline || !prev.isSingleLine)
                {
                    break;
                }
            }
            index = Mathf.Min(t, index);
            for (; t < j; t++)
            {
                prev = this._scopes[t];
                prev.lastLineHeight = h;
            }
            cur.firstLineHeight = h;
        }

        prev = index <= 0 ? null : this._scopes[index - 1];
        // num is the running top edge. y grows downward as negative values, and a scope's bottom
        // is positionY minus blockHeight minus bottomSpace.
        float num = ((prev == null) ? 0f : (prev.positionY - prev.blockHeight - prev.bottomSpace));
        for (int i = index; (i < this._scopes.Count); i = (i + 1))
        {
            ContentScope scope = this._scopes[i];
            // An inline scope starts at the top of the previous scope's last line instead of below
            // it. Example: prev at positionY -10 with blockHeight 60 and lastLineHeight 20 puts
            // this top at -10 - 60 + 20 = -50.
            if ((scope.isInline && i > 0))
            {
                num = ((prev.positionY - prev.blockHeight) + prev.lastLineHeight);
            }
            // With topTo, topSpace is an absolute y; otherwise a scope that begins its own line
            // sits topSpace below num, and an inline scope ignores topSpace. Example: num -24 and
            // topSpace 6 give positionY -30.
            scope.positionY = !scope.isTopRelative ? scope.topSpace : (num - (!scope.isInline ? scope.topSpace : 0f));
            num = scope.positionY - scope.blockHeight - scope.bottomSpace;
            prev = scope;
        }
        return (true);
    }

    /// <summary>
    /// Renders a freshly laid-out batch, passing the same style ranges to every scope; only text
    /// scopes store them.
    /// </summary>
    private void RenderScopes(List<ContentScope> scopes, LinkedList<RichTextSetting> settings)
    {
        for (int i = 0; (i < scopes.Count); i = (i + 1))
        {
            scopes[i].Render(this, settings);
        }
    }
    /// <summary>
    /// Destroys the widget copies of the given scopes without removing them from any list.
    /// </summary>
    private void DontRender(List<ContentScope> scopes)
    {
        for (int i = 0; (i < scopes.Count); i = (i + 1))
        {
            scopes[i].DontRender(this);
        }
    }
    /// <summary>
    /// Distance from the top to the bottom of the last scope, bottomSpace included, as a positive
    /// number; only the last scope is measured. Example: last scope at positionY -40 with
    /// blockHeight 20 and bottomSpace 4 gives 64.
    /// </summary>
    public float contentHeight
    {
        get
        {
            if ((_scopes != null) && _scopes.Count > 0)
            {
                ContentScope last = _scopes[_scopes.Count - 1];
                float num = last.positionY - last.blockHeight - last.bottomSpace;
                return Mathf.Abs(num);
            }
            return 0f;
        }
    }

    public float totalHeight
    {
        get
        {
            return Mathf.Max(m_MinHeight, contentHeight);
        }
    }
    /// <summary>
    /// Bounds of the content rectangle, which runs from this transform's origin right to m_Width
    /// and down to -totalHeight. For target equal to this transform the result is in local space;
    /// otherwise the corners go to world space and, for a non-null target, into the local space of
    /// this transform's parent, while a null target leaves them in world space. Example: m_Width
    /// 200 and totalHeight 50 give center (100, -25) and size (200, 50) locally.
    /// </summary>
    public Bounds LocalBounds(Transform target)
    {
        Vector3 center = base.transform.position;
        Vector3 size = Vector3.zero;
        Vector3 vector = Vector3.zero;
        Vector3 vector2 = new Vector3(m_Width, -totalHeight);
        if ((target == base.transform))
        {
            center = (vector + vector2) * 0.5f;
            size = new Vector3(vector2.x - vector.x, vector.y - vector2.y);
            return (new Bounds(center, size));
        }
        vector = base.transform.localToWorldMatrix.MultiplyPoint(vector);
        vector2 = base.transform.localToWorldMatrix.MultiplyPoint(vector2);
        if ((target))
        {
            vector = base.transform.parent.worldToLocalMatrix.MultiplyPoint(vector);
            vector2 = base.transform.parent.worldToLocalMatrix.MultiplyPoint(vector2);
        }
        center = (vector + vector2) * 0.5f;
        size = new Vector3(vector2.x - vector.x, vector.y - vector2.y);
        return (new Bounds(center, size));
    }
    /// <summary>
    /// Strips the markup from text and returns the remaining characters, adding to settings a
    /// RichTextSetting for each color, italic, bold, underline and strikethrough range, in offsets
    /// of the returned string. Other tags, such as p or spr, are dropped from the result with no
    /// effect. Null or empty text is returned as it is.
    /// </summary>
    public static string ParseStyles(string text, ref LinkedList<RichTextSetting> settings)
    {
        if ((string.IsNullOrEmpty(text)))
        {
            return (text);
        }
        string stripText;
        List<TextTag> tags;
        Split(text, out stripText, out tags);
        int[] indices = null;
        string[] args = null;
        int count;
        Stack<TextTag> stack = null;
        // The stack and the index and argument buffers are reused across the ProcessMarkPair
        // calls; only the first count ranges of the latest call are meaningful.
        ProcessMarkPair(stripText, false, "color", "/color", ref stack, tags, ref indices, ref args, out count);
        for (int i = 0; (i < count); i++)
        {
            if ((string.IsNullOrEmpty(args[i])))
            {
                continue;
            }
            try
            {
                // The argument is the opening tag's text after its name, such as '=X' from a
                // color=X tag, and the color is what follows '='. An argument without '=' adds no
                // setting, and an exception while building a setting is logged so the other ranges
                // still apply.
                int num2 = args[i].IndexOf('=');
                if (num2 >= 0 && num2 < args[i].Length)
                {
                    string color = args[i].Substring(num2 + 1).Trim();
                    // indices holds pairs: even slots are range starts and odd slots range ends,
                    // both offsets in the stripped text.
                    RichTextSetting setting = new RichTextSetting(indices[i << 1], indices[(i << 1) + 1], color, 0, false, false, false, false);
                    RichTextSetting.AddSetting(ref settings, setting, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
            }
        }
        ProcessMarkPair(stripText, false, "i", "/i", ref stack, tags, ref indices, ref args, out count);
        for (int j = 0; (j < count); j++)
        {
            RichTextSetting setting2 = new RichTextSetting(indices[j << 1], indices[(j << 1) + 1], null, 0, false, true, false, false);
            RichTextSetting.AddSetting(ref settings, setting2, true);
        }
        ProcessMarkPair(stripText, false, "b", "/b", ref stack, tags, ref indices, ref args, out count);
        for (int k = 0; (k < count); k++)
        {
            RichTextSetting setting3 = new RichTextSetting(indices[k << 1], indices[(k << 1) + 1], null, 0, true, false, false, false);
            RichTextSetting.AddSetting(ref settings, setting3, true);
        }
        ProcessMarkPair(stripText, false, "u", "/u", ref stack, tags, ref indices, ref args, out count);
        for (int l = 0; (l < count); l++)
        {
            RichTextSetting setting4 = new RichTextSetting(indices[l << 1], indices[(l << 1) + 1], null, 0, false, false, true, false);
            RichTextSetting.AddSetting(ref settings, setting4, true);
        }
        ProcessMarkPair(stripText, false, "s", "/s", ref stack, tags, ref indices, ref args, out count);
        for (int m = 0; (m < count); m++)
        {
            RichTextSetting setting5 = new RichTextSetting(indices[m << 1], indices[(m << 1) + 1], null, 0, false, false, false, true);
            RichTextSetting.AddSetting(ref settings, setting5, true);
        }
        return (stripText);
    }
    /// <summary>
    /// Turns markup into an ordered list of scopes. Text inside or outside p tags becomes text
    /// scopes, style tags become ranges in settings, and each spr, bar or obj tag becomes a scope
    /// inserted at its character position, splitting a text scope it falls inside. stripText
    /// receives the text with its tags removed; scope start indices and setting ranges are offsets
    /// into it. Returns null for null text, a missing owner or text that is blank after trimming.
    /// </summary>
    public static List<ContentScope> ParseText(string text, out string stripText, NGUIRichText richText, ref LinkedList<RichTextSetting> settings)
    {
        stripText = text;
        if ((text == null || !richText))
        {
            return (null);
        }
        // Carriage returns are removed and the ends trimmed before splitting, so offsets refer to
        // the cleaned text.
        text = text.Replace("\r", string.Empty);
        text = text.Trim();
        if ((string.IsNullOrEmpty(text)))
        {
            return (null);
        }
        List<ContentScope> list = new List<ContentScope>();
        List<TextTag> tags;
        Split(text, out stripText, out tags);
        int[] indices = null;
        string[] args = null;
        int count;
        Stack<TextTag> stack = null;
        // keepEmpty makes text outside any p tag form scopes of its own.
        ProcessMarkPair(stripText, true, "p", "/p", ref stack, tags, ref indices, ref args, out count);
        // The tokenizer for tag arguments is set to drop spaces and quotes and to treat '=' as an
        // operator, which ProcessArgs expects between key and value.
        CharactorSequence charactorSequence = new CharactorSequence();
        charactorSequence.keepSpaces = false;
        charactorSequence.keepQuotes = false;
        charactorSequence.SetOperators("=");
        // Text scopes start square at the label prefab's font size, or 16 without a prefab.
        int defaultFontSize = ((!richText.m_LabelPrefab) ? 16 : richText.m_LabelPrefab.fontSize);
        for (int i = 0; (i < count); i++)
        {
            int num2 = indices[i << 1];
            int num3 = indices[(i << 1) + 1];
            // An empty range makes no scope.
            if ((num2 >= num3))
            {
                continue;
            }
            string text3 = stripText.Substring(num2, num3 - num2);
            ContentScope scope = ContentScope.newText(text3, num2, defaultFontSize);
            if ((args[i] != null))
            {
                charactorSequence.Reload(args[i]);
                // Arguments are read with m_Width as the base for percentages.
                scope.ProcessArgs(richText.m_Width, charactorSequence);
            }
            list.Add(scope);
        }
        ProcessMarkPair(stripText, false, "color", "/color", ref stack, tags, ref indices, ref args, out count);
        for (int j = 0; (j < count); j++)
        {
            if ((string.IsNullOrEmpty(args[j])))
            {
                continue;
            }
            try
            {
                int num4 = args[j].IndexOf('=');
                if (num4 >= 0 && num4 < args[j].Length)
                {
                    string color = args[j].Substring(num4 + 1).Trim();
                    RichTextSetting setting = new RichTextSetting(indices[j << 1], indices[(j << 1) + 1], color, 0, false, false, false, false);
                    RichTextSetting.AddSetting(ref settings, setting, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().LogException(null, ex, LogManager.ModuleFilter.Default, null);
            }
        }
        ProcessMarkPair(stripText, false, "i", "/i", ref stack, tags, ref indices, ref args, out count);
        for (int k = 0; (k < count); k = (k + 1))
        {
            RichTextSetting setting2 = new RichTextSetting(indices[k << 1], indices[(k << 1) + 1], null, 0, false, true, false, false);
            RichTextSetting.AddSetting(ref settings, setting2, true);
        }
        ProcessMarkPair(stripText, false, "b", "/b", ref stack, tags, ref indices, ref args, out count);
        for (int l = 0; (l < count); l = (l + 1))
        {
            RichTextSetting setting3 = new RichTextSetting(indices[l << 1], indices[(l << 1) + 1], null, 0, true, false, false, false);
            RichTextSetting.AddSetting(ref settings, setting3, true);
        }
        ProcessMarkPair(stripText, false, "u", "/u", ref stack, tags, ref indices, ref args, out count);
        for (int m = 0; (m < count); m = (m + 1))
        {
            RichTextSetting setting4 = new RichTextSetting(indices[m << 1], indices[(m << 1) + 1], null, 0, false, false, true, false);
            RichTextSetting.AddSetting(ref settings, setting4, true);
        }
        ProcessMarkPair(stripText, false, "s", "/s", ref stack, tags, ref indices, ref args, out count);
        for (int n = 0; (n < count); n = (n + 1))
        {
            RichTextSetting setting5 = new RichTextSetting(indices[n << 1], indices[(n << 1) + 1], null, 0, false, false, false, true);
            RichTextSetting.AddSetting(ref settings, setting5, true);
        }
        // types and marks line up by index, so the mark index stored by ProcessMark selects the
        // content type and its default size.
        NGUIRichText.ContentType[] types = new ContentType[]
		{
			ContentType.spr,
			ContentType.bar,
			ContentType.obj
		};
        string[] marks = new string[]
		{
			"spr",
			"bar",
			"obj"
		};
        Vector2[] defaultSizes = new Vector2[3];
        // A sprite defaults to the sprite prefab's size, a bar to the slider foreground's size or
        // 100 by 10, and an object to a square of the label font size; 16 by 16 is the fallback.
        defaultSizes[0] = (!richText.m_SpritePrefab) ? new Vector2(16f, 16f) : new Vector2(richText.m_SpritePrefab.width, richText.m_SpritePrefab.height);
        defaultSizes[1] = ((!richText.m_SliderPrefab || !richText.m_SliderPrefab.foreground) ? new Vector2(100f, 10f) : new Vector2(richText.m_SliderPrefab.foreground.width, richText.m_SliderPrefab.foreground.height));
        defaultSizes[2] = ((!richText.m_LabelPrefab) ? new Vector2(16f, 16f) : new Vector2(richText.m_LabelPrefab.fontSize, richText.m_LabelPrefab.fontSize));
        // Here indices holds pairs of tag position and index into marks rather than ranges.
        ProcessMark(stripText, marks, tags, ref indices, ref args, out count);
        for (int num5 = 0; num5 < count; num5++)
        {
            int num6 = indices[num5 << 1];
            int num7 = indices[(num5 << 1) + 1];
            NGUIRichText.ContentScope scope2 = NGUIRichText.ContentScope.newScope(types[num7], num6, defaultSizes[num7]);
            if (!string.IsNullOrEmpty(args[num5]))
            {
                charactorSequence.Reload(args[num5]);
                scope2.ProcessArgs(richText.m_Width, charactorSequence);
            }
            // The new scope goes before the first text scope that starts at or after the tag, or
            // into the text scope the tag falls inside; otherwise at the end. Example: Hello, a
            // spr tag, then World give one text scope HelloWorld at 0 and a sprite at 5, which
            // splits it into Hello, the sprite and World.
            int num8 = list.Count;
            NGUIRichText.ContentScope scope3 = null;
            for (int num9 = 0; num9 < list.Count; num9++)
            {
                NGUIRichText.ContentScope scope4 = list[num9];
                if (scope4.contentType != ContentType.p)
                {
                    continue;
                }
                if (scope4.startIndex >= num6)
                {
                    num8 = num9;
                    break;
                }
                if (scope4.startIndex < num6 && scope4.startIndex + scope4.content.Length > num6)
                {
                    num8 = num9;
                    scope3 = scope4;
                    break;
                }
            }
            // Both inserts use num8, so the later insert lands first: the left part, then the new
            // scope, then the shortened original.
            if (scope3 != null)
            {
                NGUIRichText.ContentScope scope5 = scope3.SplitLeft(num6);
                list.Insert(num8, scope2);
                list.Insert(num8, scope5);
            }
            else
            {
                list.Insert(num8, scope2);
            }
        }
        return (list);
    }
    /// <summary>
    /// Parses a number for a markup argument. With a positive referer, a trailing '%' makes the
    /// value a share of referer: referer 300 and '50%' give 150. Otherwise the trimmed text has to
    /// parse as a float, with float.TryParse using the current culture; null or blank text gives
    /// false and 0.
    /// </summary>
    public static bool ParseNumber(float referer, string text, out float value)
    {
        value = 0f;
        string text2 = ((text == null) ? null : text.Trim());
        if ((string.IsNullOrEmpty(text2)))
        {
            return (false);
        }
        if (referer > 0f && text2[text2.Length - 1] == '%')
        {
            if ((float.TryParse(text2.Substring(0, text2.Length - 1), out value)))
            {
                value = referer * value * 0.01f;
                return (true);
            }
            return (false);
        }
        else
            return float.TryParse(text2, out value);
    }
    /// <summary>
    /// Parses a bracketed list of one to four comma-separated numbers, each through ParseNumber so
    /// percentages work; missing components stay 0. Example: '(10,20)' gives (10, 20, 0, 0). Fails
    /// without the brackets, with more than four parts or when a part does not parse, which
    /// includes '()'.
    /// </summary>
    private static bool ParseVector(float referer, string text, out Vector4 value)
    {
        value = Vector4.zero;
        string text2 = ((text == null) ? null : text.Trim());
        if ((string.IsNullOrEmpty(text2)) || text2[0] != '(' || text2[text2.Length - 1] != ')')
        {
            return (false);
        }
        string[] array = text.Substring(1, text.Length - 2).Split(',');
        if ((array.Length > 4))
        {
            return (false);
        }
        if ((array.Length > 0))
        {
            float num;
            if ((!ParseNumber(referer, array[0], out num)))
            {
                return (false);
            }
            value.x = num;
        }
        if ((array.Length > 1))
        {
            float num;
            if ((!ParseNumber(referer, array[1], out num)))
            {
                return (false);
            }
            value.y = num;
        }
        if ((array.Length > 2))
        {
            float num;
            if ((!ParseNumber(referer, array[2], out num)))
            {
                return (false);
            }
            value.z = num;
        }
        if ((array.Length > 3))
        {
            float num;
            if ((!ParseNumber(referer, array[3], out num)))
            {
                return (false);
            }
            value.w = num;
        }
        return (true);
    }
    /// <summary>
    /// Finds single tags whose name is one of markChars. For each, indices gets the tag position in
    /// the stripped text and the index of the matched name, and args the rest of the tag text after
    /// the name, trimmed, or null when nothing follows; validCount counts them. The name ends at
    /// the first space, newline, tab or '='. Example: tag 'spr src=a' at position 5 with markChars
    /// spr, bar, obj gives 5 and 0 with argument 'src=a'.
    /// </summary>
    public static void ProcessMark(string text, string[] markChars, List<TextTag> textTags, ref int[] indices, ref string[] args, out int validCount)
    {
        validCount = 0;
        int num = validCount + 3;
        Malloc(ref indices, num << 1);
        Malloc(ref args, num);
        if (textTags.Count == 0)
        {
            return;
        }

        for (int i = 0; i < textTags.Count; i++)
        {
            // Keeps room for at least two more entries, growing the buffers three entries at a
            // time.
            if (num <= validCount + 1)
            {
                num += 3;
                Malloc(ref indices, num << 1);
                Malloc(ref args, num);
            }
            TextTag tag = textTags[i];
            string text2 = tag.source.Trim();
            string text3 = text2;
            for (int j = 0; j < text2.Length; j++)
            {
                char c = text2[j];
                if (c == ' ' || c == '\n' || c == '\t' || c == '=')
                {
                    text3 = text2.Substring(0, j);
                    break;
                }
            }
            int num2 = -1;
            for (int k = 0; k < markChars.Length; k++)
            {
                if (text3 == markChars[k])
                {
                    num2 = k;
                    break;
                }
            }
            if (num2 >= 0)
            {
                indices[validCount << 1] = textTags[i].position;
                indices[(validCount << 1) + 1] = num2;
                args[validCount] = (text2.Length <= markChars[num2].Length) ? null : text2.Substring(markChars[num2].Length).Trim();
                validCount = validCount + 1;
            }
        }
    }
    /// <summary>
    /// Finds the ranges of the stripped text enclosed by strName and strNameClose tags, using a
    /// stack for nesting. Range i occupies indices[2i] and indices[2i+1], and args[i] holds the
    /// opening tag's text after its name. An opening tag ends the enclosing range at its position
    /// and a closing tag resumes the enclosing range from there, so nested pairs give consecutive
    /// ranges that do not overlap. A closing tag with nothing open is ignored, and an unclosed tag
    /// runs to the end of the text.
    /// </summary>
    private static void ProcessMarkPair(string text, bool keepEmpty, string strName, string strNameClose, ref Stack<TextTag> stack, List<TextTag> tags, ref int[] indices, ref string[] args, out int validCount)
    {
        validCount = 0;
        int num = validCount + 3;
        Malloc(ref indices, num << 1);
        Malloc(ref args, num);
        // num2 is the first character that is not a space or line break; the implicit keepEmpty
        // range starts there.
        int num2 = 0;
        for (; num2 < text.Length; num2++)
        {
            char c = text[num2];
            if (c != ' ' && c != '\n' && c != '\r')
            {
                break;
            }
        }

        // Without tags the whole text is one range when keepEmpty is set; otherwise the code below
        // finds nothing, since the stack stays empty.
        if (tags.Count == 0)
        {
            if (keepEmpty)
            {
                indices[validCount << 1] = num2;
                indices[(validCount << 1) + 1] = text.Length;
                args[validCount] = null;
                validCount = validCount + 1;
                return;
            }
        }

        if (stack == null)
        {
            stack = new Stack<TextTag>();
        }
        else
        {
            stack.Clear();
        }

        // keepEmpty seeds an open range over the whole text, owned by a placeholder tag with no
        // source, so text outside explicit tags forms ranges too. Example: a p tag around Hi
        // followed by ' there' gives the range 0 to 2 for Hi and 2 to 8 for ' there'.
        if (keepEmpty)
        {
            indices[validCount << 1] = num2;
            indices[(validCount << 1) + 1] = text.Length;
            args[validCount] = null;
            stack.Push(default(TextTag));
        }

        for (int i = 0; i < tags.Count; i++)
        {
            if (num <= validCount + 1)
            {
                num += 3;
                Malloc(ref indices, num << 1);
                Malloc(ref args, num);
            }
            TextTag tag = tags[i];
            string text2 = tags[i].source.Trim();
            string text3 = text2;
            for (int j = 0; j < text2.Length; j++)
            {
                char c = text2[j];
                if (c == ' ' || c == '\n' || c == '\t' || c == '=')
                {
                    text3 = text2.Substring(0, j);
                    break;
                }
            }
            if (text3 == strName)
            {
                // The enclosing range is cut at this tag and kept only when it holds more than
                // whitespace; otherwise its slot is reused for the new range.
                if (stack.Count > 0 && tag.position > indices[validCount << 1])
                {
                    indices[(validCount << 1) + 1] = tag.position;
                    string text4 = text.Substring(indices[validCount << 1], tag.position - indices[validCount << 1]);
                    if ((!string.IsNullOrEmpty(text4.Trim())))
                    {
                        validCount = validCount + 1;
                    }
                }
                stack.Push(tag);
                indices[validCount << 1] = tag.position;
                indices[(validCount << 1) + 1] = text.Length;
                args[validCount] = ((tag.source != null) && tag.source.Length > strName.Length) ? tag.source.Substring(strName.Length).Trim() : null;
            }
            else if (text3 == strNameClose)
            {
                // A closing tag ends the current range here and keeps it when it is not empty; if
                // a tag is still open, a new range starts here with that tag's argument.
                if ((stack.Count > 0))
                {
                    stack.Pop();
                    indices[(validCount << 1) + 1] = tag.position;
                    if (tag.position > indices[validCount << 1])
                    {
                        validCount = validCount + 1;
                    }
                    if ((stack.Count > 0))
                    {
                        TextTag tag2 = stack.Peek();
                        indices[validCount << 1] = tag.position;
                        indices[(validCount << 1) + 1] = text.Length;
                        args[validCount] = ((tag2.source != null) && tag2.source.Length > strName.Length) ? tag2.source.Substring(strName.Length).Trim() : null;
                    }
                }
            }
        }
        // A range still open at the end is counted when it is not empty; its end stays at the text
        // length.
        if ((indices[(validCount << 1) + 1] > indices[validCount << 1] && stack.Count > 0))
        {
            validCount = validCount + 1;
        }
    }
    /// <summary>
    /// Separates markup into plain text and tags. Text between '&lt;' and '&gt;' becomes a TextTag
    /// whose position is the length of the plain text so far, the offset where the tag stood. A
    /// backslash copies the next character literally. A second '&lt;' inside a tag turns the
    /// earlier '&lt;' and its content back into plain text, a '&gt;' outside a tag is plain text,
    /// '&lt;&gt;' is dropped, and an unterminated tag at the end goes into the plain text without
    /// its '&lt;'. Example: 'a&lt;b&lt;c&gt;d' gives 'a&lt;bd' with tag 'c' at 3.
    /// </summary>
    private static void Split(string text, out string stripText, out List<TextTag> tags)
    {
        stripText = string.Empty;
        tags = new List<TextTag>();
        string text2 = string.Empty;
        bool flag = false;
        for (int i = 0; (i < text.Length); i++)
        {
            char c = text[i];
            if (c == '\\' && i < text.Length - 1)
            {
                text2 = text2 + text[++i];
            }
            else if (c == '<')
            {
                if (flag)
                {
                    stripText = stripText + c + text2;
                }
                else
                {
                    flag = true;
                    stripText += text2;
                }
                text2 = string.Empty;
            }
            else if (c == '>')
            {
                if (flag)
                {
                    flag = false;
                    if ((!string.IsNullOrEmpty(text2)))
                    {
                        tags.Add(new TextTag(stripText.Length, text2));
                    }
                    text2 = string.Empty;
                }
                else
                {
                    text2 = text2 + c;
                }
            }
            else
            {
                text2 = text2 + c;
            }
        }
        if ((!string.IsNullOrEmpty(text2)))
        {
            stripText = stripText + text2;
        }
    }
    /// <summary>
    /// One laid-out element: a run of text, a sprite, a bar or an object copy. Parsing sets its
    /// type, start offset, size and arguments; Validate computes its horizontal start and end,
    /// whether it continues the previous line, and for text the split into a head on the current
    /// line, a body of full-width lines and a last tail line. UpdateScopePositionFrom sets its
    /// vertical position, and Render creates and places the widget copies it owns until DontRender
    /// destroys them.
    /// </summary>
    [System.Serializable]
    public class ContentScope
    {
        [SerializeField]
        private ContentType type;
        /// <summary>
        /// Offset of the first character in the stripped text; style ranges are shifted by it when
        /// applied to labels.
        /// </summary>
        [SerializeField]
        private int index;
        /// <summary>
        /// Value of the tag argument, compared by TagFilter.
        /// </summary>
        [SerializeField]
        private string text;
        /// <summary>
        /// Color argument, converted with ColorTool.ParseNetColor when rendering.
        /// </summary>
        [SerializeField]
        private string hexColor;
        /// <summary>
        /// Text of a text scope, or the value string of a bar.
        /// </summary>
        [SerializeField]
        private string validText;
        [SerializeField]
        private string href;
        /// <summary>
        /// Width and height. For text both hold the font size, and the height serves as the line
        /// height before measuring.
        /// </summary>
        [SerializeField]
        private Vector2 localSize;
        /// <summary>
        /// The rect argument. For text, x and y are character and line spacing; for sprites and
        /// objects, x and y offset the position; positive z and w override the drawn size of a
        /// sprite or a bar background, and a bar moves its background by x and y.
        /// </summary>
        [SerializeField]
        private Vector4 offset_size;
        [SerializeField]
        private int depth;
        /// <summary>
        /// Font name for text, sprite name for sprites and bar backgrounds, and lookup path for
        /// objects; set by the font or src argument.
        /// </summary>
        [SerializeField]
        private string iconOrFont;
        /// <summary>
        /// Margins: left and right narrow the line width, and top and bottom separate scopes
        /// vertically.
        /// </summary>
        [SerializeField]
        private float spaceLeft;
        [SerializeField]
        private float spaceTop;
        [SerializeField]
        private float spaceRight;
        [SerializeField]
        private float spaceBottom;
        /// <summary>
        /// Horizontal gap after the previous scope, or an absolute x when spaceRelative is false.
        /// </summary>
        public float _space;
        /// <summary>
        /// Top edge, negative downward, set by UpdateScopePositionFrom.
        /// </summary>
        [SerializeField]
        private float posY;
        /// <summary>
        /// Start x within the line, measured from spaceLeft.
        /// </summary>
        [SerializeField]
        private float posX;
        /// <summary>
        /// End x of the last line, where inline content after this scope starts.
        /// </summary>
        [SerializeField]
        private float posX2;
        /// <summary>
        /// Width of the part on the first line.
        /// </summary>
        [SerializeField]
        private float headWidth;
        /// <summary>
        /// Set by the fill argument; the next scope then starts on a new line.
        /// </summary>
        [SerializeField]
        private bool newLineAfter;
        /// <summary>
        /// Whether this scope continues the line of the previous one.
        /// </summary>
        [SerializeField]
        private bool inLine;
        /// <summary>
        /// Style flags from the style argument, applied across the whole scope when formatted.
        /// </summary>
        [SerializeField]
        private RichTextSetting richText;
        /// <summary>
        /// Style ranges for this text scope, in stripped-text offsets; not serialized.
        /// </summary>
        private LinkedList<RichTextSetting> _settings;
        /// <summary>
        /// Number of characters of validText on the first line.
        /// </summary>
        [SerializeField]
        private int headLength;
        /// <summary>
        /// Height of the full-width lines between head and tail.
        /// </summary>
        [SerializeField]
        private float bodyHeight;
        /// <summary>
        /// Index where the tail begins; the text from here on is the last line.
        /// </summary>
        [SerializeField]
        private int tailLength;
        /// <summary>
        /// lineHeight is the measured height of one line of this scope; headHeight and tailHeight
        /// hold raised line heights shared with neighbours on the same line.
        /// </summary>
        [SerializeField]
        private float lineHeight;
        [SerializeField]
        private float headHeight;
        [SerializeField]
        private float tailHeight;
        /// <summary>
        /// Label copies for the head, body and tail of a text scope.
        /// </summary>
        [SerializeField]
        private UILabel labelOfHead;
        [SerializeField]
        private UILabel labelOfSplit;
        [SerializeField]
        private UILabel labelOfTail;
        /// <summary>
        /// Copies for sprite, bar and object scopes.
        /// </summary>
        [SerializeField]
        private UISprite iconWidget;
        [SerializeField]
        private UISlider barWidget;
        [SerializeField]
        private GameObject ojbectCopy;
        /// <summary>
        /// True between Render and DontRender; ValidateFrom re-renders only such scopes.
        /// </summary>
        [SerializeField]
        private bool validated;
        /// <summary>
        /// Map from argument name to its case in ProcessArgs, built on first use; font and src
        /// share a case.
        /// </summary>
        private static Dictionary<string, int> s_argIndices;
        /// <summary>
        /// False after spaceTo, when _space is an absolute x.
        /// </summary>
        [SerializeField]
        private bool spaceRelative = true;
        /// <summary>
        /// False after topTo, when topSpace is an absolute y.
        /// </summary>
        [SerializeField]
        private bool topRelative = true;
        /// <summary>
        /// Pivot that selects left, center or right and top, middle or bottom placement.
        /// </summary>
        [SerializeField]
        private UIWidget.Pivot alignment = UIWidget.Pivot.Left;
        /// <summary>
        /// Hidden scopes keep their layout space but show no copies.
        /// </summary>
        [SerializeField]
        private bool visible = true;
        public ContentScope()
        {
        }
        private ContentScope(ContentType type)
        {
            this.type = type;
        }
        public ContentType contentType
        {
            get
            {
                return (type);
            }
        }

        public int startIndex
        {
            get
            {
                return (index);
            }
        }

        public string tag
        {
            get
            {
                return (text);
            }
        }
        public string color
        {
            get
            {
                return (hexColor);
            }
        }

        public string content
        {
            get
            {
                return (validText);
            }
        }

        public string link
        {
            get
            {
                return (href);
            }
        }

        public string displayText
        {
            get
            {
                return (validText);
            }
        }

        /// <summary>
        /// The font size of a text scope is the height of localSize, truncated.
        /// </summary>
        public int fontSize
        {
            get
            {
                return ((int)localSize.y);
            }
        }

        public Vector2 size
        {
            get
            {
                return (localSize);
            }
        }

        /// <summary>
        /// Spacing comes from the x and y of the rect argument.
        /// </summary>
        public float spacingX
        {
            get
            {
                return (offset_size.x);
            }
        }

        public float spacingY
        {
            get
            {
                return (offset_size.y);
            }
        }

        public string font
        {
            get
            {
                return (iconOrFont);
            }
        }

        public string icon
        {
            get
            {
                return (iconOrFont);
            }
        }
        public float leftSpace
        {
            get
            {
                return (spaceLeft);
            }
        }

        public float topSpace
        {
            get
            {
                return (spaceTop);
            }
        }

        public float rightSpace
        {
            get
            {
                return (spaceRight);
            }
        }

        public float bottomSpace
        {
            get
            {
                return (spaceBottom);
            }
        }
        public bool isTopRelative
        {
            get
            {
                return (topRelative);
            }
        }

        public float positionY
        {
            get
            {
                return (posY);
            }
            set
            {
                posY = value;
            }
        }

        public float positionX
        {
            get
            {
                return (posX);
            }
        }

        public float endX
        {
            get
            {
                return (posX2);
            }
        }

        public float alignedEndX(NGUIRichText t)
        {
            float num;
            if ((isSingleLine))
            {
                num = headWidth;
            }
            else
            {
                num = posX2;
            }
            if ((isLeftAligned))
            {
                return (posX2);
            }
            if (isCenterAligned)
            {
                return (Mathf.Max(posX2, (t.m_Width - spaceLeft - spaceRight + num) * 0.5f));
            }
            return (t.m_Width - spaceLeft - spaceRight);
        }
        public bool lineBreakAfter
        {
            get
            {
                return (newLineAfter);
            }
        }

        public bool isInline
        {
            get
            {
                return (inLine);
            }
        }

        public UIWidget.Pivot pivot
        {
            get
            {
                return (alignment);
            }
        }
        /// <summary>
        /// Each pivot falls into one column group, left, center or right, and one row group, top,
        /// middle or bottom.
        /// </summary>
        public bool isLeftAligned
        {
            get
            {
                return (alignment == UIWidget.Pivot.Left || alignment == UIWidget.Pivot.TopLeft || alignment == UIWidget.Pivot.BottomLeft);
            }
        }

        public bool isRightAligned
        {
            get
            {
                return (alignment == UIWidget.Pivot.Right || alignment == UIWidget.Pivot.TopRight || alignment == UIWidget.Pivot.BottomRight);
            }
        }

        public bool isCenterAligned
        {
            get
            {
                return (alignment == UIWidget.Pivot.Center || alignment == UIWidget.Pivot.Top || alignment == UIWidget.Pivot.Bottom);
            }
        }

        public bool isTopAligned
        {
            get
            {
                return (alignment == UIWidget.Pivot.Top || alignment == UIWidget.Pivot.TopLeft || alignment == UIWidget.Pivot.TopRight);
            }
        }

        public bool isBottomAligned
        {
            get
            {
                return (alignment == UIWidget.Pivot.Bottom || alignment == UIWidget.Pivot.BottomLeft || alignment == UIWidget.Pivot.BottomRight);
            }
        }

        public bool isMiddleAligned
        {
            get
            {
                return (alignment == UIWidget.Pivot.Center || alignment == UIWidget.Pivot.Left || alignment == UIWidget.Pivot.Right);
            }
        }
        /// <summary>
        /// Creates a text scope sized square at the default font size.
        /// </summary>
        public static ContentScope newText(string content, int index, float defaultFontSize)
        {
            ContentScope scope = new ContentScope(ContentType.p);
            scope.validText = content;
            scope.index = index;
            scope.localSize = new Vector2(defaultFontSize, defaultFontSize);
            return (scope);
        }
        /// <summary>
        /// Creates a sprite, bar or object scope with the given default size.
        /// </summary>
        public static ContentScope newScope(ContentType type, int index, Vector2 defaultIconSize)
        {
            ContentScope scope = new ContentScope(type);
            scope.index = index;
            scope.localSize = defaultIconSize;
            return (scope);
        }
        /// <summary>
        /// Cuts this text scope at an absolute offset in the stripped text: a new scope takes the
        /// characters before it and this scope keeps the rest. The left part copies size, spacing,
        /// alignment, margins, gap, font, tag and color, and gets no line break so the element
        /// inserted after it continues its line; this part gets a zero relative gap so it follows
        /// that element directly. href, depth and style flags stay on this part. Example:
        /// HelloWorld at 0 split at 5 gives Hello at 0 and World at 5.
        /// </summary>
        public ContentScope SplitLeft(int index)
        {
            ContentScope left = new ContentScope(ContentType.p);
            left.index = this.index;
            left.validText = validText.Substring(0, index - left.index);
            left.text = text;
            this.index = index;
            this.validText = this.validText.Substring(index - left.index);
            left.localSize = localSize;
            left.offset_size = offset_size;
            left.alignment = alignment;
            left.spaceLeft = spaceLeft;
            left.spaceRight = spaceRight;
            left.spaceTop = spaceTop;
            left.spaceBottom = spaceBottom;
            left._space = _space;
            left.iconOrFont = iconOrFont;
            left.spaceRelative = spaceRelative;
            left.topRelative = topRelative;
            left.hexColor = hexColor;
            left.newLineAfter = false;
            this._space = 0f;
            this.spaceRelative = true;
            this.topRelative = true;
            return (left);
        }
        /// <summary>
        /// Reads key = value pairs from the tokenized tag argument into the scope; unknown keys are
        /// skipped. Numeric values accept percentages of referer through ParseNumber. Example:
        /// 'size=20 color=X fill=true' on a text scope sets a 20 by 20 size, color X and a line
        /// break after the scope.
        /// </summary>
        public void ProcessArgs(float referer, CharactorSequence atoms)
        {
            if ((atoms == null))
            {
                return;
            }
            while ((atoms.hasNext))
            {
                atoms.fixCharsOffset();
                float num;
                bool flag;
                string key = atoms.nextAtom();
                string text;
                Vector4 vector;
                UIWidget.Pivot pivot;
                if (key != null)
                {
                    if (s_argIndices == null)
                    {
                        Dictionary<string, int> dictionary = new Dictionary<string, int>(21)
					    {
						    {
							    "tag",
							    0
						    },
						    {
							    "color",
							    1
						    },
						    {
							    "href",
							    2
						    },
						    {
							    "style",
							    3
						    },
						    {
							    "topSpace",
							    4
						    },
						    {
							    "topTo",
							    5
						    },
						    {
							    "leftSpace",
							    6
						    },
						    {
							    "bottomSpace",
							    7
						    },
						    {
							    "rightSpace",
							    8
						    },
						    {
							    "size",
							    9
						    },
						    {
							    "font",
							    10
						    },
						    {
							    "src",
							    10
						    },
						    {
							    "width",
							    11
						    },
						    {
							    "height",
							    12
						    },
						    {
							    "space",
							    13
						    },
						    {
							    "spaceTo",
							    14
						    },
						    {
							    "fill",
							    15
						    },
						    {
							    "value",
							    16
						    },
						    {
							    "depth",
							    17
						    },
						    {
							    "rect",
							    18
						    },
						    {
							    "align",
							    19
						    }
					    };
                        s_argIndices = dictionary;
                    }
                    int num2;
                    if ((s_argIndices.TryGetValue(key, out num2)))
                    {
                        switch (num2)
                        {
                            case 0:
                                // Each case takes a value only after an '=' token; otherwise the
                                // field keeps its value.
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    this.text = atoms.fixedNextAtom();
                                }
                                break;
                            case 1:
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    hexColor = atoms.fixedNextAtom();
                                }
                                break;
                            case 2:
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    href = atoms.fixedNextAtom();
                                }
                                break;
                            case 3:
                                // The value goes into the local text, not the tag field. The
                                // letters b, i, u and s switch the matching style on, and an
                                // absent letter switches it off. Example: 'bu' gives bold and
                                // underline.
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    text = atoms.fixedNextAtom();
                                    richText.bold = (text != null && text.Contains("b"));
                                    richText.italic = (text != null && text.Contains("i"));
                                    richText.underline = (text != null && text.Contains("u"));
                                    richText.strikethrough = (text != null && text.Contains("s"));
                                }
                                break;
                            case 4:
                                // topSpace is a gap below the previous scope and topTo an absolute
                                // y; the mode switches even when the number does not parse.
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    spaceTop = num;
                                }
                                topRelative = true;
                                break;
                            case 5:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    spaceTop = num;
                                }
                                topRelative = false;
                                break;
                            case 6:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    spaceLeft = num;
                                }
                                break;
                            case 7:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    spaceBottom = num;
                                }
                                break;
                            case 8:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    spaceRight = num;
                                }
                                break;
                            case 9:
                                // Text takes one number as a square font size; other types take a
                                // vector, of which the first two components become the size.
                                // Example: '(40,8)' gives 40 by 8.
                                if (type == ContentType.p)
                                {
                                    if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                    {
                                        this.localSize = new Vector2(num, num);
                                    }
                                }
                                else if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    text = atoms.fixedNextAtom();
                                    if (ParseVector(referer, text, out vector))
                                    {
                                        this.localSize = vector;
                                    }
                                }
                                break;
                            case 10:
                                // font and src both set this field.
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    iconOrFont = atoms.fixedNextAtom();
                                }
                                break;
                            case 11:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    this.localSize.x = num;
                                }
                                break;
                            case 12:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    this.localSize.y = num;
                                }
                                break;
                            case 13:
                                // space is a gap after the previous scope, spaceTo an absolute x.
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    _space = num;
                                    spaceRelative = true;
                                }
                                break;
                            case 14:
                                if (atoms.fixedNextAtom() == "=" && ParseNumber(referer, atoms.fixedNextAtom(), out num))
                                {
                                    _space = num;
                                    spaceRelative = false;
                                }
                                break;
                            case 15:
                                // fill takes a value bool.TryParse accepts, true or false in any
                                // letter case.
                                if (atoms.fixedNextAtom() == "=" && bool.TryParse(atoms.fixedNextAtom(), out flag))
                                {
                                    newLineAfter = flag;
                                }
                                break;
                            case 16:
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    // value replaces the text; a bar parses it as its slider
                                    // value.
                                    this.validText = atoms.fixedNextAtom();
                                }
                                break;
                            case 17:
                                // depth accepts a decimal number and is truncated.
                                if (atoms.fixedNextAtom() == "=" && float.TryParse(atoms.fixedNextAtom(), out num))
                                {
                                    this.depth = (int)num;
                                }
                                break;
                            case 18:
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext)
                                {
                                    text = atoms.fixedNextAtom();
                                    if (ParseVector(referer, text, out vector))
                                    {
                                        offset_size = vector;
                                    }
                                }
                                break;
                            case 19:
                                // align names a UIWidget.Pivot, matched by StringTool.TryCaseEnum.
                                if (atoms.fixedNextAtom() == "=" && atoms.hasNext && StringTool.TryCaseEnum<UIWidget.Pivot>(atoms.fixedNextAtom(), out pivot))
                                {
                                    this.alignment = pivot;
                                }
                                break;
                        }
                    }
                }
            }
        }

        public float blockHeight
        {
            get
            {
                if ((type != ContentType.p || isSingleLine))
                {
                    return (firstLineHeight);
                }
                float num = 0f;
                if ((hasHead))
                {
                    num += firstLineHeight;
                }
                num += bodyHeight;
                num += lastLineHeight;
                return (num);
            }
        }

        /// <summary>
        /// The setter stores a shared line height in headHeight; the getter never reports less than
        /// the scope's own lineHeight.
        /// </summary>
        public float firstLineHeight
        {
            get
            {
                return (Mathf.Max(lineHeight, headHeight));
            }
            set
            {
                headHeight = value;
            }
        }

        /// <summary>
        /// For a single line the first and last line are the same, so the setter updates both.
        /// </summary>
        public float lastLineHeight
        {
            get
            {
                return ((!isSingleLine) ? Mathf.Max(tailHeight, lineHeight) : firstLineHeight);
            }
            set
            {
                if ((isSingleLine))
                {
                    firstLineHeight = value;
                }
                tailHeight = value;
            }
        }

        public bool isValidated
        {
            get
            {
                return (validated);
            }
        }

        public bool isVisible
        {
            get
            {
                return (visible);
            }
        }

        /// <summary>
        /// Stores the flag and, for a rendered scope, re-renders it to show it or hides its copies
        /// without destroying them; an unrendered scope keeps the flag for its next Render. Layout
        /// is unchanged, so a hidden scope still takes its space.
        /// </summary>
        public void SetVisible(NGUIRichText richText, bool visible)
        {
            this.visible = visible;
            if ((isValidated))
            {
                if (visible && richText)
                {
                    Render(richText, null);
                }
                else if ((!visible))
                {
                    DontShow();
                }
            }
        }
        /// <summary>
        /// Head, body and tail are the ranges [0, headLength), [headLength, tailLength) and
        /// [tailLength, length) of validText; each exists when its range is not empty.
        /// </summary>
        public bool hasHead
        {
            get
            {
                return (headLength > 0);
            }
        }

        public bool hasBody
        {
            get
            {
                return (tailLength > headLength);
            }
        }

        public bool hasTail
        {
            get
            {
                return (tailLength < validText.Length);
            }
        }

        /// <summary>
        /// Text counts as one line when all of it fits on the head line, or when headLength and
        /// tailLength are both 0 so all of it is the tail line; non-text and empty text count as
        /// one line.
        /// </summary>
        public bool isSingleLine
        {
            get
            {
                if (type != ContentType.p || string.IsNullOrEmpty(validText))
                {
                    return (true);
                }
                if (headLength == validText.Length)
                {
                    return (true);
                }
                if (headLength == 0 && tailLength == 0)
                {
                    return (true);
                }
                return (false);
            }
        }
        /// <summary>
        /// Empty text is replaced by one space, so measuring still yields a line height.
        /// </summary>
        public void FixText()
        {
            if ((string.IsNullOrEmpty(validText)))
            {
                validText = " ";
            }
        }
        /// <summary>
        /// Replaces the text, start offset and style ranges without laying out again. The result is
        /// whether the scope is rendered, so the caller can then run ValidateFrom, which
        /// re-measures and re-renders rendered scopes. Returns false for non-text scopes or null
        /// text.
        /// </summary>
        public bool ResetText(string newText, int index, LinkedList<RichTextSetting> settings)
        {
            if ((contentType != ContentType.p) || newText == null)
            {
                return (false);
            }
            this.validText = newText;
            this.index = index;
            this._settings = settings;
            return (isValidated);
        }
        /// <summary>
        /// Stores the value as text for later renders and sets a rendered slider at once. Returns
        /// false on every path.
        /// </summary>
        public bool ResetBarValue(float value)
        {
            if((type != ContentType.bar))
            {
                return (false);
            }
            validText = value.ToString();
            if ((isValidated && barWidget))
            {
                barWidget.value = value;
            }
            return (false);
        }

        /// <summary>
        /// Stores the sprite name for later renders and applies it to a rendered sprite at once;
        /// empty names are ignored. Returns false on every path.
        /// </summary>
        public bool ResetIcon(string newIcon)
        {
            if ((type != ContentType.spr || string.IsNullOrEmpty(newIcon)))
            {
                return (false);
            }
            iconOrFont = newIcon;
            if ((isValidated && iconWidget))
            {
                GHelper.setSprite(iconWidget, newIcon);
            }
            return (false);
        }
        /// <summary>
        /// Computes the horizontal layout and the line split of this scope from its predecessor,
        /// with owner.m_Width minus the margins as line width. The shared line heights are cleared
        /// first, so UpdateScopePositionFrom has to run afterwards to set them again.
        /// </summary>
        public void Validate(NGUIRichText owner, ContentScope prev)
        {
            headHeight = 0f;
            tailHeight = 0f;
            lineHeight = localSize.y;
            float num = owner.m_Width - spaceLeft - spaceRight;
            // A predecessor without a forced break lets this scope continue its line. The relative
            // start is prev's end moved from prev's left margin to this one, plus the gap.
            // Example: prev ends at 120 with margin 10, this margin 0 and gap 4 give 120 + 10 - 0
            // + 4 = 134.
            if (prev != null && !prev.newLineAfter)
            {
                if (spaceRelative)
                {
                    posX = prev.alignedEndX(owner) + prev.spaceLeft - spaceLeft + _space;
                }
                else
                {
                    posX = _space;
                }
                // When the scope's own width no longer fits after posX it starts a new line, and
                // posX becomes _space minus the room that was left, clamped between 0 and _space.
                // Example: width 300, posX 290 and size 20 do not fit; with gap 0 the result is 0.
                if ((posX > num - localSize.x))
                {
                    posX = Mathf.Clamp(_space - (num - posX), 0f, _space);
                    inLine = false;
                }
                else
                {
                    inLine = true;
                }
            }
            else
            {
                posX = _space;
                inLine = false;
            }
            // A non-text scope is one box: its end is start plus width, and bodyHeight holds its
            // height.
            if ((type != ContentType.p))
            {
                posX2 = posX + localSize.x;
                headWidth = localSize.x;
                bodyHeight = localSize.y;
                return;
            }
            posX2 = posX;
            headWidth = 0f;
            FixText();

            string text = validText;
            // Loads this scope's font size, spacing and font into NGUIText before measuring.
            owner.UpdateLabelWithScope(this);
            // Text that starts mid-line or indented first fills the rest of that line: the wrap
            // area is one line high and as wide as what remains, so the wrapped output is the
            // head.
            if ((isInline || posX != 0f))
            {
                NGUIText.rectWidth = (int)num - (int)posX;
                this.lineHeight = NGUIText.finalLineHeight;
                NGUIText.rectHeight = Mathf.CeilToInt(lineHeight);
                string text2;
                NGUIText.WrapText(text, out text2, true);
                headLength = text2.Length;
                // If the head ends inside a run of ASCII letters or digits, headLength moves back
                // to where that run starts, so the word moves down whole; a newline right after
                // the head is counted into it. Example: head 'Hello wor' before 'ld' becomes
                // 'Hello '.
                char c = headLength >= validText.Length ? ' ' : validText[headLength];
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'z') || (c >= '0' && c <= '9'))
                {
                    for (int j = headLength - 1; j >= 0; j--)
                    {
                        char c2 = validText[j];
                        if ((c2 >= 'a' && c2 <= 'z') || (c2 >= 'A' && c2 <= 'z') || (c2 >= '0' && c2 <= '9'))
                        {
                            headLength = j;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else if (c == '\n')
                {
                    headLength++;
                }
                // Nothing fits on the current line, so the whole text starts a new line at x 0.
                if (headLength == 0)
                {
                    inLine = false;
                    posX = 0f;
                    text = validText;
                    posX2 = 0f;
                }
                else
                {
                    Vector2 vector = NGUIText.CalculatePrintedSize(validText.Substring(0, headLength));
                    headWidth = vector.x;
                    text = ((headLength >= validText.Length) ? null : validText.Substring(headLength));
                    // Inline content after the head starts at its printed width plus one character
                    // spacing.
                    posX2 = vector.x + posX + NGUIText.finalSpacingX;
                }
            }
            else
            {
                headLength = 0;
            }
            // The rest is wrapped at full line width and split into body lines and a final tail
            // line. When the wrap reports that it fits, the area is made one line shorter and
            // wrapped again, so what fits there is the body and the remainder is the tail.
            if (text != null)
            {
                NGUIText.rectWidth = (int)num;
                this.lineHeight = NGUIText.finalLineHeight;
                Vector2 vector2 = NGUIText.CalculatePrintedSize(text);
                NGUIText.rectHeight = (int)vector2.y;
                string text3;
                bool flag = NGUIText.WrapText(text, out text3, true);
                if ((flag))
                {
                    bodyHeight = vector2.y - this.lineHeight;
                    NGUIText.rectHeight = (int)bodyHeight;
                    flag = NGUIText.WrapText(text, out text3, true);
                    tailLength = headLength + text3.Length;
                }
                else
                {
                    bodyHeight = vector2.y;
                    tailLength = headLength + text3.Length;
                }

                // The same word rule applies between body and tail, but tailLength never moves
                // below headLength.
                char c3 = tailLength >= validText.Length ? ' ' : validText[this.tailLength];
                if ((c3 >= 'a' && c3 <= 'z') || (c3 >= 'A' && c3 <= 'z') || (c3 >= '0' && c3 <= '9'))
                {
                    for (int k = this.tailLength - 1; k >= this.headLength; k--)
                    {
                        char c4 = validText[k];
                        if ((c4 >= 'a' && c4 <= 'z') || (c4 >= 'A' && c4 <= 'z') || (c4 >= '0' && c4 <= '9'))
                        {
                            tailLength = k;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else if ((c3 == '\n'))
                {
                    tailLength++;
                }
                // With a tail, the end x is its printed width plus spacing; without one, the text
                // ends at the full line width.
                if (tailLength < validText.Length)
                {
                    vector2 = NGUIText.CalculatePrintedSize(validText.Substring(tailLength));
                    posX2 = vector2.x + NGUIText.finalSpacingX;
                }
                else
                {
                    posX2 = num;
                }
            }
            else
            {
                // The head held the whole text.
                tailLength = validText.Length;
                bodyHeight = 0f;
            }
            // Without a head, headWidth is the full width when there are body lines and the end x
            // otherwise; alignedEndX uses it for centered single lines.
            if ((!hasHead))
            {
                headWidth = (!hasBody) ? posX2 : num;
            }
        }
        /// <summary>
        /// Wires clicks on the active labels and sprite of this scope according to href; bars and
        /// objects get none here.
        /// </summary>
        public void ValidateEvent(NGUIRichText owner)
        {
            bool hasHref = !string.IsNullOrEmpty(href);
            switch (type)
            {
                case ContentType.p:
                    if ((labelOfHead && labelOfHead.gameObject.activeSelf))
                    {
                        AddHref(labelOfHead, hasHref);
                    }
                    if ((labelOfSplit && labelOfSplit.gameObject.activeSelf))
                    {
                        AddHref(labelOfSplit, hasHref);
                    }
                    if ((labelOfTail && labelOfTail.gameObject.activeSelf))
                    {
                        AddHref(labelOfTail, hasHref);
                    }
                    break;
                case ContentType.spr:
                    if ((iconWidget && iconWidget.gameObject.activeSelf))
                    {
                        AddHref(iconWidget, hasHref);
                    }
                    break;
            }
        }
        /// <summary>
        /// With a link, gives the widget a BoxCollider sized to it and routes clicks to OnClick,
        /// replacing any earlier handler; without one, only the click handler is cleared and a
        /// collider stays.
        /// </summary>
        private void AddHref(UIWidget w, bool hasHref)
        {
            if (!w)
            {
                return;
            }
            if ((hasHref))
            {
                BoxCollider boxCollider = w.GetComponent<Collider>() as BoxCollider;
                if ((!boxCollider))
                {
                    boxCollider = w.gameObject.AddComponent<BoxCollider>();
                }
                w.ResizeCollider();
                UIEventListener uIEventListener = UIEventListener.Get(w.gameObject);
                if ((uIEventListener))
                {
                    uIEventListener.onClick = OnClick;
                }
            }
            else
            {
                UIEventListener component = w.GetComponent<UIEventListener>();
                if (component)
                {
                    component.onClick = null;
                }
            }
        }

        private void RenderSpr(NGUIRichText owner, float referer)
        {
            if ((!owner.m_SpritePrefab))
            {
                return;
            }
            if ((!iconWidget && isVisible))
            {
                iconWidget = owner.GetCopy<UISprite>(owner.m_SpritePrefab, true);
            }
            else if (iconWidget)
            {
                iconWidget.gameObject.SetActive(isVisible);
            }
            if ((!isVisible))
            {
                return;
            }
            Vector2 vector = localSize;
            // Positive rect width and height override the drawn size, while layout keeps using
            // localSize.
            if (offset_size.z > 0f)
            {
                vector.x = offset_size.z;
            }
            if (offset_size.w > 0f)
            {
                vector.y = offset_size.w;
            }
            iconWidget.width = (int)vector.x;
            iconWidget.height = (int)vector.y;
            if (!string.IsNullOrEmpty(hexColor))
            {
                iconWidget.color = ColorTool.ParseNetColor(hexColor);
            }
            Vector2 vector2;
            if ((isLeftAligned))
            {
                vector2.x = posX + spaceLeft + offset_size.x;
            }
            else if (isCenterAligned)
            {
                vector2.x = Mathf.Max(posX + spaceLeft + offset_size.x, spaceLeft + (referer - localSize.x) * 0.5f + offset_size.x);
            }
            else
            {
                vector2.x = Mathf.Max(posX + spaceLeft + offset_size.x, spaceLeft + referer - localSize.x + offset_size.x);
            }
            if ((isTopAligned))
            {
                vector2.y = posY + offset_size.y;
            }
            else if (isMiddleAligned)
            {
                vector2.y = posY - 0.5f * (this.firstLineHeight - this.lineHeight) + this.offset_size.y;
            }
            else
            {
                vector2.y = posY - (this.firstLineHeight - this.lineHeight) + this.offset_size.y;
            }
            iconWidget.transform.localPosition = vector2;
            if ((!string.IsNullOrEmpty(icon)))
            {
                GHelper.setSprite(iconWidget, icon);
            }
            if ((depth != 0))
            {
                iconWidget.depth += depth;
            }
        }

        /// <summary>
        /// Places a copy of the object named by src like a sprite, without sizing it, and sends it
        /// OnRichTextRendered with this scope so a component on it can react; no receiver is
        /// required. If no object is found, nothing is placed.
        /// </summary>
        private void RenderObj(NGUIRichText owner, float referer)
        {
            if (!this.ojbectCopy && this.isVisible)
            {
                this.ojbectCopy = owner.GetObjectCopy(this.iconOrFont, true);
            }
            else if (this.ojbectCopy)
            {
                this.ojbectCopy.SetActive(this.isVisible);
            }
            if ((!this.isVisible) || !this.ojbectCopy)
            {
                return;
            }
            Vector2 position;
            if ((isLeftAligned))
            {
                position.x = this.posX + this.spaceLeft + this.offset_size.x;
            }
            else if (isCenterAligned)
            {
                position.x = Mathf.Max(this.posX + this.spaceLeft + this.offset_size.x, this.spaceLeft + (referer - this.localSize.x) * 0.5f + this.offset_size.x);
            }
            else
            {
                position.x = Mathf.Max(this.posX + this.spaceLeft + this.offset_size.x, this.spaceLeft + referer - this.localSize.x + this.offset_size.x);
            }
            if ((isTopAligned))
            {
                position.y = this.posY + this.offset_size.y;
            }
            else if (isMiddleAligned)
            {
                position.y = this.posY - 0.5f * (this.firstLineHeight - this.lineHeight) + this.offset_size.y;
            }
            else
            {
                position.y = this.posY - (this.firstLineHeight - this.lineHeight) + this.offset_size.y;
            }
            this.ojbectCopy.transform.localPosition = position;
            this.ojbectCopy.SendMessage("OnRichTextRendered", this, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Sizes the slider's foreground to localSize at the slider origin and its background to
        /// the rect override, centered against the foreground and moved by rect x and y; src and
        /// color apply to the background sprite. Example: foreground 100 by 10 and background 110
        /// by 14 put the background at (-5, 2). The slider value is parsed from validText.
        /// </summary>
        private void RenderBar(NGUIRichText owner, float referer)
        {
            if (!owner.m_SliderPrefab)
            {
                return;
            }
            if (!this.barWidget && this.isVisible)
            {
                this.barWidget = owner.GetCopy<UISlider>(owner.m_SliderPrefab, true);
            }
            else if (this.barWidget)
            {
                this.barWidget.gameObject.SetActive(this.isVisible);
            }
            if ((!this.isVisible))
            {
                return;
            }
            if ((this.barWidget.foreground))
            {
                this.barWidget.foreground.width = (int)this.localSize.x;
                this.barWidget.foreground.height = (int)this.localSize.y;
                this.barWidget.foreground.transform.localPosition = Vector3.zero;
                if ((this.depth != 0))
                {
                    this.barWidget.foreground.depth += this.depth;
                }
            }
            if ((this.barWidget.background))
            {
                Vector2 vector = this.localSize;
                if (this.offset_size.z > 0f)
                {
                    vector.x = this.offset_size.z;
                }
                if (this.offset_size.w > 0f)
                {
                    vector.y = this.offset_size.w;
                }
                this.barWidget.background.width = (int)vector.x;
                this.barWidget.background.height = (int)vector.y;
                this.barWidget.background.transform.localPosition = new Vector3((this.localSize.x - vector.x) * 0.5f, (vector.y - this.localSize.y) * 0.5f);
                if (this.offset_size.x != 0f || this.offset_size.y != 0f)
                {
                    this.barWidget.background.transform.localPosition += new Vector3(this.offset_size.x, this.offset_size.y);
                }
                UISprite uISprite = this.barWidget.background as UISprite;
                if ((!string.IsNullOrEmpty(this.icon) && uISprite != null))
                {
                    GHelper.setSprite(uISprite, this.icon);
                }
                if ((!string.IsNullOrEmpty(this.hexColor) && uISprite != null))
                {
                    uISprite.color = ColorTool.ParseNetColor(this.hexColor);
                }
                if ((this.depth != 0))
                {
                    this.barWidget.background.depth += this.depth;
                }
            }
            Vector2 vector2;
            if ((isLeftAligned))
            {
                vector2.x = this.posX + this.spaceLeft;
            }
            else if (isCenterAligned)
            {
                vector2.x = Mathf.Max(this.posX + this.spaceLeft, this.spaceLeft + (referer - this.localSize.x) * 0.5f);
            }
            else
            {
                vector2.x = Mathf.Max(this.posX + this.spaceLeft, this.spaceLeft + referer - this.localSize.x);
            }
            if ((isTopAligned))
            {
                vector2.y = this.posY;
            }
            else if (isMiddleAligned)
            {
                vector2.y = this.posY - 0.5f * (this.firstLineHeight - this.lineHeight);
            }
            else
            {
                vector2.y = this.posY - (this.firstLineHeight - this.lineHeight);
            }
            this.barWidget.transform.localPosition = vector2;
            float value;
            if ((float.TryParse(this.validText, out value)))
            {
                this.barWidget.value = value;
            }
        }

        /// <summary>
        /// Shows a text scope with up to three label copies: the head on the current line at
        /// headWidth, the body as a full-width block, and the tail as the last line. Each copy is
        /// reused when present and hidden when its part is empty or the scope is invisible. num
        /// adds up the heights above the next part, and each label gets the markup for its own
        /// substring.
        /// </summary>
        private void RenderP(NGUIRichText owner, float referer)
        {
            if ((!owner.m_LabelPrefab))
            {
                return;
            }
            float num = 0f;
            UnityEngine.Font font = owner.GetFont(this.iconOrFont);
            // The style flags cover the whole scope, from index to index plus the text length.
            if (this.richText.formatted)
            {
                this.richText.startOfStyle = this.index;
                this.richText.lengthOfStyle = this.index + ((this.validText != null) ? this.validText.Length : 0);
                RichTextSetting.AddSetting(ref this._settings, this.richText, false);
            }
            if (this._settings != null)
            {
                RichTextSetting.Optimization(this._settings);
            }
            if (this.hasHead && this.isVisible)
            {
                if (!this.labelOfHead)
                {
                    this.labelOfHead = owner.GetCopy<UILabel>(owner.m_LabelPrefab, true);
                }
                else
                {
                    this.labelOfHead.gameObject.SetActive(true);
                }
                this.labelOfHead.gameObject.name = "head";

                this.labelOfHead.fontSize = (int)this.localSize.y;
                this.labelOfHead.width = Mathf.CeilToInt(this.headWidth);
                this.labelOfHead.height = (int)this.lineHeight;
                this.labelOfHead.spacingX = (int)this.offset_size.x;
                this.labelOfHead.spacingY = (int)this.offset_size.y;
                if ((!string.IsNullOrEmpty(this.hexColor)))
                {
                    this.labelOfHead.color = ColorTool.ParseNetColor(this.hexColor);
                }
                if ((font != null))
                {
                    this.labelOfHead.trueTypeFont = font;
                }
                Vector2 vector;
                if ((isLeftAligned))
                {
                    vector.x = this.posX + this.spaceLeft;
                }
                else if (isCenterAligned)
                {
                    vector.x = Mathf.Max(this.posX + this.spaceLeft, this.spaceLeft + (referer - this.headWidth) * 0.5f);
                }
                else
                {
                    vector.x = Mathf.Max(this.posX + this.spaceLeft, this.spaceLeft + referer - this.headWidth);
                }
                if ((isTopAligned))
                {
                    vector.y = this.posY;
                }
                else if (isMiddleAligned)
                {
                    vector.y = this.posY - 0.5f * (this.firstLineHeight - this.lineHeight);
                }
                else
                {
                    vector.y = this.posY - (this.firstLineHeight - this.lineHeight);
                }
                this.labelOfHead.transform.localPosition = vector;
                // Trailing whitespace, including a newline counted into the head, is trimmed.
                string text = this.validText.Substring(0, this.headLength).TrimEnd(new char[0]);
                if ((this._settings != null))
                {
                    // Settings use stripped-text offsets, so they are shifted by -index to start
                    // at this substring; the body and tail shift further by their start within the
                    // text.
                    text = RichTextSetting.UseSetting(this._settings, text, RichTextType.ngui_style, -this.index);
                }
                this.labelOfHead.text = text;
                num += this.firstLineHeight;
                if ((this.depth != 0))
                {
                    this.labelOfHead.depth += this.depth;
                }
            }
            else if (this.labelOfHead)
            {
                this.labelOfHead.gameObject.SetActive(false);
            }
            if (this.hasBody && this.isVisible)
            {
                if (!this.labelOfSplit)
                {
                    this.labelOfSplit = owner.GetCopy<UILabel>(owner.m_LabelPrefab, true);
                }
                else
                {
                    this.labelOfSplit.gameObject.SetActive(true);
                }
                this.labelOfSplit.gameObject.name = "body";
                this.labelOfSplit.fontSize = (int)this.localSize.y;
                this.labelOfSplit.width = (int)referer;
                this.labelOfSplit.height = (int)this.bodyHeight;
                this.labelOfSplit.spacingX = (int)this.offset_size.x;
                this.labelOfSplit.spacingY = (int)this.offset_size.y;
                if ((!string.IsNullOrEmpty(this.hexColor)))
                {
                    this.labelOfSplit.color = ColorTool.ParseNetColor(this.hexColor);
                }
                // The body label takes the scope's pivot, so the x below is its left edge, right
                // edge or center.
                this.labelOfSplit.pivot = this.alignment;
                if ((font != null))
                {
                    this.labelOfSplit.trueTypeFont = font;
                }
                Vector2 vector2;
                if ((isLeftAligned))
                {
                    vector2.x = this.spaceLeft;
                }
                else if ((isRightAligned))
                {
                    vector2.x = referer + this.spaceLeft;
                }
                else
                {
                    vector2.x = referer * 0.5f + this.spaceLeft;
                }
                if ((isTopAligned))
                {
                    vector2.y = this.posY - num;
                }
                else if ((isBottomAligned))
                {
                    vector2.y = this.posY - num - this.bodyHeight;
                }
                else
                {
                    vector2.y = this.posY - num - this.bodyHeight * 0.5f;
                }
                this.labelOfSplit.transform.localPosition = vector2;
                string text2 = this.validText.Substring(this.headLength, Mathf.Min(this.validText.Length, this.tailLength) - this.headLength).TrimEnd(new char[0]);
                if ((this._settings != null))
                {
                    text2 = RichTextSetting.UseSetting(this._settings, text2, RichTextType.ngui_style, -this.index - this.headLength);
                }
                this.labelOfSplit.text = text2;
                num += this.bodyHeight;
                if (this.depth != 0)
                {
                    labelOfSplit.depth += depth;
                }
            }
            else if (this.labelOfSplit)
            {
                this.labelOfSplit.gameObject.SetActive(false);
            }
            if (this.hasTail && this.isVisible)
            {
                if (!this.labelOfTail)
                {
                    this.labelOfTail = owner.GetCopy<UILabel>(owner.m_LabelPrefab, true);
                }
                else
                {
                    this.labelOfTail.gameObject.SetActive(true);
                }
                this.labelOfTail.gameObject.name = "end";
                this.labelOfTail.fontSize = (int)this.localSize.y;
                // The tail label is as wide as its printed text plus spacing.
                this.labelOfTail.width = (int)this.posX2;
                this.labelOfTail.height = (int)this.lineHeight;
                this.labelOfTail.spacingX = (int)this.offset_size.x;
                this.labelOfTail.spacingY = (int)this.offset_size.y;
                if ((!string.IsNullOrEmpty(this.hexColor)))
                {
                    this.labelOfTail.color = ColorTool.ParseNetColor(this.hexColor);
                }
                if ((font != null))
                {
                    this.labelOfTail.trueTypeFont = font;
                }
                Vector2 vector3;
                if ((isLeftAligned))
                {
                    vector3.x = this.spaceLeft;
                }
                else if (isCenterAligned)
                {
                    vector3.x = this.spaceLeft + (referer - this.posX2) * 0.5f;
                }
                else
                {
                    vector3.x = this.spaceLeft + (referer - this.posX2);
                }
                if (isTopAligned)
                {
                    vector3.y = this.posY - num;
                }
                else if (isMiddleAligned)
                {
                    vector3.y = this.posY - num - 0.5f * (this.lastLineHeight - this.lineHeight);
                }
                else
                {
                    vector3.y = this.posY - num - (this.lastLineHeight - this.lineHeight);
                }
                this.labelOfTail.transform.localPosition = vector3;
                string text3 = this.validText.Substring(this.tailLength).TrimEnd(new char[0]);
                if ((this._settings != null))
                {
                    text3 = RichTextSetting.UseSetting(this._settings, text3, RichTextType.ngui_style, -this.index - this.tailLength);
                }
                this.labelOfTail.text = text3;
                if ((this.depth != 0))
                {
                    this.labelOfTail.depth += this.depth;
                }
                // The tail label is wired for clicks here as well as in ValidateEvent.
                this.AddHref(this.labelOfTail, !string.IsNullOrEmpty(this.href));
            }
            else if (this.labelOfTail)
            {
                this.labelOfTail.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Marks the scope rendered and draws it with the line width as referer. New settings
        /// replace the stored ones for text only, and null keeps the earlier ranges.
        /// </summary>
        public void Render(NGUIRichText owner, LinkedList<RichTextSetting> settings)
        {
            this.validated = true;
            float num = owner.m_Width - spaceLeft - spaceRight;
            if (type == ContentType.spr)
            {
                RenderSpr(owner, num);
            }
            else if (type == ContentType.bar)
            {
                RenderBar(owner, num);
            }
            else if (type == ContentType.obj)
            {
                RenderObj(owner, num);
            }
            else if (type == ContentType.p)
            {
                if (settings != null)
                {
                    this._settings = settings;
                }
                RenderP(owner, num);
            }
        }
        /// <summary>
        /// Destroys the scope's widget copies and drops its style ranges, keeping the layout
        /// numbers so a later Render can rebuild them.
        /// </summary>
        public void DontRender(NGUIRichText owner)
        {
            this.validated = false;
            if (this.labelOfHead)
            {
                owner.RemoveCopy<UILabel>(this.labelOfHead);
                this.labelOfHead = null;
            }
            if (this.labelOfSplit)
            {
                owner.RemoveCopy<UILabel>(this.labelOfSplit);
                this.labelOfSplit = null;
            }
            if (this.labelOfTail)
            {
                owner.RemoveCopy<UILabel>(this.labelOfTail);
                this.labelOfTail = null;
            }
            if (this.iconWidget)
            {
                owner.RemoveCopy<UISprite>(this.iconWidget);
                this.iconWidget = null;
            }
            if (this.barWidget)
            {
                owner.RemoveCopy<UISlider>(this.barWidget);
                this.barWidget = null;
            }
            if (this.ojbectCopy)
            {
                owner.RemoveObjectCopy(this.ojbectCopy);
                this.ojbectCopy = null;
            }
            this._settings = null;
        }

        /// <summary>
        /// Hides the copies while keeping them for reuse.
        /// </summary>
        private void DontShow()
        {
            if (this.labelOfHead)
            {
                this.labelOfHead.gameObject.SetActive(false);
            }
            if (this.labelOfSplit)
            {
                this.labelOfSplit.gameObject.SetActive(false);
            }
            if (this.labelOfTail)
            {
                this.labelOfTail.gameObject.SetActive(false);
            }
            if (this.iconWidget)
            {
                this.iconWidget.gameObject.SetActive(false);
            }
            if (this.barWidget)
            {
                this.barWidget.gameObject.SetActive(false);
            }
            if (this.ojbectCopy)
            {
                this.ojbectCopy.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Draws the scope's layout as gizmos: a box around a non-text element, and for text the
        /// full-width block with markers at the start and end positions and a diagonal across the
        /// body.
        /// </summary>
        public void DrawGizmos(NGUIRichText owner)
        {
            if ((!owner))
            {
                return;
            }
            float num = blockHeight;
            Vector3 vector;
            Vector3 size = this.localSize;
            if ((type != ContentType.p))
            {
                vector = new Vector3(spaceLeft + posX + 0.5f * this.localSize.x, this.posY - this.firstLineHeight * 0.5f);
                Gizmos.DrawWireCube(vector, size);
                Gizmos.DrawLine(vector - new Vector3(this.localSize.x * 0.5f, -this.localSize.y * 0.5f), vector + new Vector3(this.localSize.x * 0.5f, -this.localSize.y * 0.5f));
            }
            else
            {
                vector = new Vector3(spaceLeft + (owner.m_Width - spaceLeft - spaceRight) * 0.5f, this.posY - num * 0.5f);
                size = new Vector3(owner.m_Width - spaceLeft - spaceRight, num);
                Gizmos.DrawWireCube(vector, size);
                Matrix4x4 matrix = Gizmos.matrix;
                GizmosUtil.MarkInScene(matrix.MultiplyPoint(new Vector3(posX + spaceLeft, posY)), 5f, 0.785f);
                GizmosUtil.MarkInScene(Gizmos.matrix.MultiplyPoint(new Vector3(spaceLeft + posX2, this.posY - num)), 5f, 0.785f);
                if ((this.bodyHeight > 0f))
                {
                    Gizmos.DrawLine(new Vector3(0f, this.posY + (!this.hasHead ? 0f : (-this.firstLineHeight))), new Vector3(owner.m_Width, this.posY + (!this.hasHead ? 0f : (-this.firstLineHeight)) - this.bodyHeight));
                }
            }
        }
        /// <summary>
        /// Opens the scope's link with Application.OpenURL.
        /// </summary>
        private void OnClick(GameObject go)
        {
            if ((!string.IsNullOrEmpty(href)))
            {
                Application.OpenURL(href);
            }
        }
    }
    /// <summary>
    /// Filter for the find and remove methods that accepts scopes whose tag argument equals tag
    /// exactly; a null tag matches scopes without a tag argument.
    /// </summary>
    public class TagFilter : IFilter<NGUIRichText.ContentScope>
    {
        public string tag;

        public TagFilter()
        {
        }

        public TagFilter(string tag)
        {
            this.tag = tag;
        }
        public bool FilterTarget(NGUIRichText.ContentScope t)
        {
            return (t != null && t.tag == this.tag);
        }
    }

    /// <summary>
    /// Kinds of scope: p is text shown by label copies, spr a sprite copy, bar a slider copy and
    /// obj a copy of a scene object.
    /// </summary>
    public enum ContentType : int
    {
        p = 0,
        spr = 1,
        bar = 2,
        obj = 3
    }
}
