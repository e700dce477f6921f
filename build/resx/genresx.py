#!/usr/bin/env python3
"""Writes the .resx of each form and view from the keys its designer code reads.

Every resources.GetObject/GetString key and every ApplyResources name of InitializeComponent gets
a value: controls are stacked top-down in their container (base-class controls keep the place
their base gave them), texts say what the control is for (from its name), images are ResXNullRef.
Usage: genresx.py file.cs... (a base class's file before its subclasses'). Prints the csproj lines.
"""
import re
import sys
import os
from xml.sax.saxutils import escape

GEOM = {}      # class -> {control: [parent, x, y, w, h]}
TYPES = {}     # class -> {control: type}
BASES = {}     # class -> base class
BOTTOM = {}    # class -> {parent: y where free room starts}
DOCK = {}      # (class, control) -> DockStyle beside a splitter
# Docking fixed by hand where a panel shows controls that are made at run time.
DOCK.update({('DevicesForm', 'm_lblMessage'): 'Top', ('DevicesForm', 'm_propertiesGroupBox'): 'Fill',
             ('DevicesForm', 'm_propertiesPanel'): 'Fill'})

WIZARD = dict(W=500, H=380, X=140, Y=104, CW=352)
SETTINGS = dict(W=476, H=416, X=8, Y=8, CW=456)
FORM = dict(W=400, H=200, X=12, Y=12, CW=376)
PANEL = dict(W=484, H=36, X=0, Y=6, CW=484)

# Geometry fixed by hand where a layout is not a plain stack.
FIXED = {
    'SetupView': {
        '$this': ['', 0, 0, 500, 380],
        'm_wizardPictureBox': ['$this', 8, 8, 120, 312],
        'm_titleLabel': ['$this', 140, 8, 352, 24],
        'm_messageLabel': ['$this', 140, 36, 352, 60],
        'm_commandPanelGroupBox': ['$this', 4, 324, 492, 52],
        'm_commandPanel': ['m_commandPanelGroupBox', 4, 12, 484, 36],
    },
    'SettingsDialog': {
        '$this': ['', 0, 0, 628, 508],
        'm_explorer': ['$this', 8, 8, 128, 452],
        'm_titleLabel': ['$this', 144, 8, 476, 24],
        'm_settingsView': ['$this', 144, 36, 476, 416],
        'm_buttonPanel': ['$this', 0, 464, 628, 44],
        'm_okButton': ['m_buttonPanel', 364, 10, 80, 24],
        'm_cancelButton': ['m_buttonPanel', 452, 10, 80, 24],
        'm_helpButton': ['m_buttonPanel', 540, 10, 80, 24],
    },
    'Explorer': {
        '$this': ['', 0, 0, 128, 400],
        'm_panel': ['$this', 2, 2, 124, 396],
    },
}

TYPE_WORDS = ['Button', 'Label', 'CheckBox', 'Check', 'Box', 'RadioButton', 'Radio', 'GroupBox',
              'Group', 'TextBox', 'ComboBox', 'Combo', 'ListView', 'List', 'PictureBox', 'Picture',
              'LinkLabel', 'Link', 'Panel', 'ColumnHeader', 'Column', 'Header', 'MenuItem', 'Menu',
              'Item', 'Bar', 'Image', 'Lbl', 'Txt', 'Btn', 'Tb', 'Gb', 'Pb', 'Cb', 'Chk', 'Lv', 'Col',
              'Provider', 'View', 'Form', 'Setup', 'Configuration', 'Dialog', 'Edit']
PREFIXES = ['lbl', 'btn', 'txt', 'chk', 'gb', 'cb', 'rb', 'lv', 'pb', 'tb', 'col', 'lnk', 'pic', 'mnu']


def words(name, cls=False):
    """'m_checkForUpdateButton' -> 'Check for update'."""
    n = name[2:] if name.startswith('m_') else name
    for p in PREFIXES:
        if n.startswith(p) and len(n) > len(p) and n[len(p)].isupper():
            n = n[len(p):]
            break
    n = n.replace('StreamPoint', 'Streampoint').replace('iTunes', 'Itunes').replace('ITunes', 'Itunes')
    parts = re.findall(r'[A-Z]+(?=[A-Z][a-z]|$)|[A-Z]?[a-z]+|[A-Z]+|\d+', n)
    while len(parts) > 1 and parts[-1].capitalize() in TYPE_WORDS:
        parts.pop()
    s = ' '.join(p.lower() if i else p.capitalize() for i, p in enumerate(parts))
    return s.replace('streampoint', 'StreamPoint').replace('Streampoint', 'StreamPoint') \
            .replace('itunes', 'iTunes').replace('Itunes', 'iTunes').replace(' pc', ' PC') \
            .replace(' lcd', ' LCD').replace('Ok', 'OK').replace(' url', ' URL').replace('Url', 'URL')


def short_type(ctype):
    return ctype.split('.')[-1]


def size_for(ctype, name, cw):
    t = ctype.split('.')[-1]
    low = name.lower()
    if t in ('Button',):
        return 100, 24
    if t in ('CheckBox', 'RadioButton', 'LinkLabel'):
        return cw, 20
    if t == 'Label':
        if 'message' in low or 'description' in low or 'info' in low or 'warning' in low or 'text' in low:
            return cw, 44
        return cw, 20
    if t == 'TextBox':
        if 'status' in low or 'multi' in low or 'log' in low:
            return cw, 60
        return min(cw, 260), 20
    if t == 'ComboBox':
        return min(cw, 200), 21
    if t in ('ListView', 'ListViewFixedHeader', 'ListBox', 'CheckedListBox', 'TreeView'):
        return cw, 110
    if t == 'PictureBox':
        return 48, 48
    if t in ('ProgressBar', 'GradientWaitingBar'):
        return cw, 14
    if t == 'NumericUpDown':
        return 80, 20
    if t == 'TrackBar':
        return cw, 40
    return cw, 24


def parse(path):
    src = open(path, encoding='utf-8-sig', errors='replace').read()
    m = re.search(r'ResourceManager\(\s*typeof\s*\(\s*([\w.]+)\s*\)\s*\)', src)
    cls = m.group(1).split('.')[-1]
    ns = re.search(r'namespace\s+([\w.]+)', src).group(1)
    bm = re.search(r'class\s+' + cls + r'\s*:\s*([\w.]+)', src)
    base = bm.group(1).split('.')[-1] if bm else 'Form'
    body = src[re.search(r'void\s+InitializeComponent\s*\(\s*\)', src).start():]
    depth, i = 0, body.index('{')
    for j in range(i, len(body)):
        depth += {'{': 1, '}': -1}.get(body[j], 0)
        if depth == 0:
            break
    body = re.sub(r'\(\s*"([^"]*)"\s*\)', r'("\1")', body[:j + 1])
    body = re.sub(r'\(\s+', '(', re.sub(r'\s+\)', ')', body))
    body = body.replace('System.Boolean', 'bool').replace('System.Int32', 'int').replace('System.Char', 'char')
    return cls, ns, base, body


def emit(path):
    cls, ns, base, body = parse(path)
    BASES[cls] = base
    types = {}
    for b in chain(base):
        types.update(TYPES.get(b, {}))
    for name, t in re.findall(r'(?:this\.)?(\w+)\s*=\s*new\s+([\w.]+)\s*\(', body):
        types[name] = t
    TYPES[cls] = types

    parents = {}
    for p, c in re.findall(r'(?:this\.)?(\w+)?\.?Controls\.Add\(\s*this\.(\w+)\s*\)', body):
        parents[c] = '$this' if p in ('', 'this', None) else p
    for p, lst in re.findall(r'(?:this\.)?(\w*)\.?Controls\.AddRange\([^{]*\{([^}]*)\}', body):
        for c in re.findall(r'this\.(\w+)', lst):
            parents[c] = '$this' if p in ('', 'this') else p
    for p, c in re.findall(r'this\.(\w+)\.Controls\.Add\(\s*this\.(\w+)\s*\)', body):
        parents[c] = p

    keys = []   # (key, type or None for string)
    for t, k in re.findall(r'\(\(?\s*([\w.]+)\s*\)?\s*\(\s*resources\.GetObject\("([^"]+)"\)\)', body):
        if '.' not in t and t not in ('bool', 'int', 'char', 'string'):
            t = ('System.Drawing.' if t in ('Size', 'Point', 'Font', 'Image', 'Icon', 'Bitmap', 'Color', 'ContentAlignment')
                 else 'System.Windows.Forms.') + t
        keys.append((k, None if t in ('string', 'System.String') else t))
    for k in re.findall(r'resources\.GetString\("([^"]+)"\)', body):
        keys.append((k, None))
    for c, k in re.findall(r'resources\.ApplyResources\(\s*this\.?(\w*)\s*,\s*"([^"]+)"\)', body):
        if k == '$this':
            keys += [('$this.ClientSize', 'System.Drawing.Size'), ('$this.Text', None)]
        else:
            keys += [(k + '.Location', 'System.Drawing.Point'), (k + '.Size', 'System.Drawing.Size'),
                     (k + '.TabIndex', 'int'), (k + '.Text', None)]
    seen = set()
    keys = [k for k in keys if not (k[0] in seen or seen.add(k[0]))]

    # Controls to place, in the order the designer code creates them.
    placed = []
    for k, t in keys:
        c, _, prop = k.rpartition('.')
        if prop in ('Location', 'Size', 'ClientSize') and c not in placed:
            placed.append(c)
    order = [n for n, _ in re.findall(r'(?:this\.)?(\w+)\s*=\s*new\s+([\w.]+)\s*\(', body)]
    placed.sort(key=lambda c: (c != '$this', order.index(c) if c in order else -1))

    geom = {}
    for b in reversed(chain(base)):
        for c, g in GEOM.get(b, {}).items():
            geom[c] = list(g)
    geom.update({c: list(g) for c, g in FIXED.get(cls, {}).items()})
    kind = FORM
    if 'SetupView' in chain(base) or cls == 'SetupView':
        kind = WIZARD
    elif 'SettingsView' in chain(base) or base == 'SettingsView':
        kind = SETTINGS
    elif 'CommandPanelBase' in chain(base) or cls == 'CommandPanelBase':
        kind = PANEL
    bottom = {}
    for b in chain(base):
        for p, y in BOTTOM.get(b, {}).items():
            bottom.setdefault(p, y)
    if '$this' not in geom:
        geom['$this'] = ['', 0, 0, kind['W'], kind['H']]

    def content_width(parent):
        if parent == '$this':
            return kind['CW']
        return geom[parent][3] - 16 if parent in geom else kind['CW']

    def place(c):
        if c in geom:
            return
        parent = parents.get(c, '$this')
        if parent != '$this' and parent not in geom:
            place(parent)
        ctype = types.get(c, 'Control')
        x0 = kind['X'] if parent == '$this' else 8
        y0 = kind['Y'] if parent == '$this' else 20
        cw = content_width(parent)
        y = bottom.get(parent, y0)
        w, h = size_for(ctype, c, cw)
        if ctype.split('.')[-1] in ('GroupBox', 'Panel', 'TabControl', 'TabPage'):
            h = 28
        x = x0
        last = bottom.get(('row', parent))
        if short_type(ctype) == 'Button' and last and last[1] + 8 + w <= x0 + cw:
            x, y = last[1] + 8, last[0]
        geom[c] = [parent, x, y, w, h]
        bottom[('row', parent)] = (y, x + w) if short_type(ctype) == 'Button' else None
        if not (short_type(ctype) == 'Button' and x != x0):
            bottom[parent] = y + h + 6
        grow(parent, y + h)

    def grow(parent, need):
        if parent not in geom:
            return
        g = geom[parent]
        if parent == '$this':
            if kind is not PANEL and need + (56 if kind is WIZARD else 44) > g[4]:
                g[4] = need + (56 if kind is WIZARD else 44)
            return
        if need + 8 > g[4]:
            g[4] = need + 8
            grow(g[0], g[2] + g[4])
            if g[0] in bottom or True:
                bottom[g[0]] = max(bottom.get(g[0], 0), g[2] + g[4] + 6)

    for c in placed:
        place(c)
    # Form buttons sit at the bottom right.
    if kind is PANEL:
        x = PANEL['W'] - 4
        for c in reversed([c for c in placed if c != '$this']):
            x -= 84
            geom[c][1:5] = [x, 6, 80, 24]
        geom['$this'][3:5] = [PANEL['W'], PANEL['H']]
    if kind is FORM and cls not in FIXED:
        btns = [c for c in placed if short_type(types.get(c, '')) == 'Button' and parents.get(c, '$this') == '$this']
        if btns:
            y = bottom.get('$this', 12) + 4
            x = geom['$this'][3] - 12
            for c in reversed(btns):
                x -= 100
                geom[c][1:3] = [x, y]
                x -= 8
            geom['$this'][4] = max(geom['$this'][4], y + 24 + 12)
    if kind is WIZARD and 'm_commandPanelGroupBox' in geom:
        g = geom['$this']
        geom['m_commandPanelGroupBox'][2] = g[4] - 56
    # Beside a splitter, controls dock as the designer had them: the one added right after a
    # splitter docks left (narrow), the first one added fills, the others dock on top.
    added = {}
    for p_, c_ in re.findall(r'(?:this\.)?(\w*)\.?Controls\.Add\(\s*this\.(\w+)\s*\)', body):
        added.setdefault('$this' if p_ in ('', 'this') else p_, []).append(c_)
    for p_, kids in added.items():
        if not any(types.get(k, '').endswith('Splitter') for k in kids):
            continue
        for i, k in enumerate(kids):
            if types.get(k, '').endswith('Splitter'):
                d = 'Left'
            elif i > 0 and types.get(kids[i - 1], '').endswith('Splitter'):
                d = 'Left'
            elif i == 0:
                d = 'Fill'
            else:
                d = 'Top'
            DOCK[(cls, k)] = d
            if d == 'Left' and k in geom:
                geom[k][3] = 4 if types.get(k, '').endswith('Splitter') else 260
        if p_ == '$this':
            geom['$this'][3:5] = [max(geom['$this'][3], 800), max(geom['$this'][4], 560)]
    GEOM[cls] = geom
    BOTTOM[cls] = {p: y for p, y in bottom.items() if isinstance(p, str)}
    TYPES[cls] = types

    tab = {}
    out = []
    for k, t in keys:
        c, _, prop = k.rpartition('.')
        out.append(entry(cls, k, c, prop, t, types.get(c, 'Control'), geom, tab, parents, kind))
    # ApplyResources also sets properties that the code does not name (a column's Width).
    named = set(k for k, _ in keys)
    for (c, k), v in TEXTS.items():
        if c == cls and k not in named:
            out.append(data(k, v[1], qualified(v[0])) if isinstance(v, tuple) else data(k, v))
    resx = os.path.join(os.path.dirname(path), cls + '.resx')
    with open(resx, 'w', encoding='utf-8') as f:
        f.write(HEADER + ''.join(out) + '</root>\n')
    return resx, ns + '.' + cls


def chain(base):
    out = []
    while base in BASES or base in GEOM or base in FIXED:
        out.append(base)
        if base not in BASES:
            break
        base = BASES[base]
    return out


def data(k, v, t=None):
    if t is None:
        return '  <data name="%s" xml:space="preserve">\n    <value>%s</value>\n  </data>\n' % (escape(k, {'"': '&quot;'}), escape(v))
    return '  <data name="%s" type="%s">\n    <value>%s</value>\n  </data>\n' % (escape(k, {'"': '&quot;'}), t, escape(v))


TREENODE = 'AAEAAAD/////AQAAAAAAAAAMAgAAAFdTeXN0ZW0uV2luZG93cy5Gb3JtcywgVmVyc2lvbj00LjAuMC4wLCBDdWx0dXJlPW5ldXRyYWwsIFB1YmxpY0tleVRva2VuPWI3N2E1YzU2MTkzNGUwODkFAQAAAB1TeXN0ZW0uV2luZG93cy5Gb3Jtcy5UcmVlTm9kZQcAAAAEVGV4dAhwcm9wX2JhZwpJbWFnZUluZGV4ElNlbGVjdGVkSW1hZ2VJbmRleANUYWcHQ2hlY2tlZBBOdW1iZXJPZkNoaWxkcmVuAQQAAAIAAClTeXN0ZW0uV2luZG93cy5Gb3Jtcy5Pd25lckRyYXdQcm9wZXJ0eUJhZwIAAAAICAEIAgAAAAYDAAAACk1lbW9yeSBtYXAK//////////8KAAAAAAAL'
NULL = '  <data name="%s" type="System.Resources.ResXNullRef, System.Windows.Forms">\n    <value />\n  </data>\n'
ASM = {'System.Drawing': 'System.Drawing', 'System.Windows.Forms': 'System.Windows.Forms'}


def qualified(t):
    t = {'bool': 'System.Boolean', 'int': 'System.Int32', 'char': 'System.Char', 'string': 'System.String'}.get(t, t)
    for prefix, asm in ASM.items():
        if t.startswith(prefix + '.'):
            return '%s, %s' % (t, asm)
    return '%s, mscorlib' % t


TEXTS = {
    ('WelcomeSetupView', 'm_titleLabel.Text'): 'Welcome to StreamPoint',
    ('WelcomeSetupView', 'm_messageLabel.Text'): 'This wizard sets StreamPoint up to play the music of this PC in the rooms of your home.',
    ('WelcomeSetupView', 'm_message2Label.Text'): 'It finds your music libraries and the folders that hold your music.',
    ('WelcomeSetupView', 'm_message5Label.Text'): 'It checks the media remote and the receivers of your rooms.',
    ('WelcomeSetupView', 'm_message6Label.Text'): 'It lets you choose how your libraries are kept up to date.',
    ('WelcomeSetupView', 'm_message3Label.Text'): 'You can change all of this later in the settings.',
    ('WelcomeSetupView', 'm_message4Label.Text'): 'Click Next to begin.',
    ('FinalSetupView', 'm_titleLabel.Text'): 'StreamPoint is ready',
    ('FinalSetupView', 'm_messageLabel.Text'): 'The setup of StreamPoint is complete.',
    ('FinalSetupView', 'm_message2Label.Text'): 'Pick up the media remote to play your music in any room.',
    ('FinalSetupView', 'm_message3Label.Text'): 'Click Finish to close the wizard.',
    ('AboutStreamPointConfigurationView', 'm_messageLabel.Text'): 'StreamPoint plays the music of this PC in the rooms of your home.',
    ('AboutStreamPointConfigurationView', 'm_disclaimeGroupBox.Text'): 'Support',
    ('AboutStreamPointConfigurationView', 'm_disclaimerLabel.Text'): 'For help with StreamPoint, see the support web site:',
    ('AboutStreamPointConfigurationView', 'gbSupport.Text'): 'Updates and startup',
    ('AboutStreamPointConfigurationView', 'chkStartup.Text'): 'Start StreamPoint with Windows',
    ('AboutStreamPointConfigurationView', 'chkUpdateAutomatic.Text'): 'Check for updates automatically',
    ('AboutStreamPointConfigurationView', 'm_versionLabel.Text'): 'is the version of StreamPoint.',
    ('AdvancedConfigurationView', 'm_messageLabel.Text'): 'Advanced settings of the players, the navigation and the shuffle.',
    ('AdvancedConfigurationView', 'm_message2Label.Text'): 'Players are used in the order of this list:',
    ('LibraryContentSetupView', 'm_titleLabel.Text'): '%1 library',
    ('LibraryContentSetupView', 'm_messageLabel.Text'): 'Choose what StreamPoint takes from this library and when it updates it.',
    ('LibraryContentSetupView', 'm_songsCheckBox.Text'): 'Songs',
    ('LibraryContentSetupView', 'm_radioStationsCheckBox.Text'): 'Radio stations',
    ('LibraryContentSetupView', 'm_aggregationModeLabel.Text'): 'Update the library:',
    ('LibraryContentSetupView', 'm_automaticRadioButton.Text'): 'Automatically, when it changes',
    ('LibraryContentSetupView', 'm_manualRadioButton.Text'): 'Only when I ask for it',
    ('LibraryContentSetupView', 'm_noneRadioButton.Text'): 'Never: do not use this library',
    ('LibraryContentSetupView', 'm_message3Label.Text'): 'You can change this later in the settings.',
    ('LibrarySetupView', 'm_messageLabel.Text'): 'Choose the music libraries StreamPoint plays your music from.',
    ('LibrarySetupView', 'm_message3Label.Text'): 'StreamPoint reads the songs, playlists and radio stations of these players from their libraries.',
    ('LibrarySetupView', 'm_fileSystemCheckBox.Text'): 'Music folders',
    ('LibrarySetupView', 'm_message4Label.Text'): 'StreamPoint also finds the music files in the folders of this PC that you choose on a later page.',
    ('LibrarySetupView', 'lbl1LibraryNotInstalledMessage.Text'): 'Not installed',
    ('LibrarySetupView', 'lbl2LibraryNotInstalledMessage.Text'): 'Not installed',
    ('LibrarySetupView', 'lbl3LibraryNotInstalledMessage.Text'): 'Not installed',
    ('FileSystemSetupView', 'm_songsCheckBox.Visible'): ('bool', 'False'),
    ('FileSystemSetupView', 'm_playlistsCheckBox.Visible'): ('bool', 'False'),
    ('FileSystemSetupView', 'm_radioStationsCheckBox.Visible'): ('bool', 'False'),
    ('FileSystemSetupView', 'm_message2Label.Text'): 'Folders that hold your music files:',
    ('FileSystemSetupView', 'm_pathesColumnHeader.Text'): 'Folder',
    ('FileSystemSetupView', 'm_addButton.Text'): 'Add...',
    ('FileSystemSetupView', 'm_subFoldersCheckBox.Text'): 'Include subfolders',
    ('LibraryUpdateSetupView', 'm_titleLabel.Text'): 'Update your music libraries',
    ('LibraryUpdateSetupView', '$this.Text'): 'Update your music libraries',
    ('LibraryUpdateSetupView', 'm_messageLabel.Text'): 'StreamPoint now reads your music libraries.',
    ('LibraryUpdateSetupView', 'm_message2Label.Text'): 'This can take a few minutes; you can go on meanwhile.',
    ('LibraryUpdateSetupView', 'm_summaryLabel.Text'): '',
    ('LibraryUpdateSetupView', 'm_updateButton.Text'): 'Update now',
    ('LibraryUpdateSetupView', 'm_cancelUpdateButton.Text'): 'Cancel',
    ('LibraryUpdateSetupView', 'm_sourceColumnHeader.Text'): 'Library',
    ('LibraryUpdateSetupView', 'gbAggregationProgress.Text'): 'Progress',
    ('LibraryUpdateSetupView', 'm_totalSongsLabel.Text'): 'Songs:',
    ('LibraryUpdateSetupView', 'm_radioLabel.Text'): 'Radios:',
    ('LibraryUpdateSetupView', 'm_sourceColumnHeader.Width'): ('int', '240'),
    ('LibraryUpdateSetupView', 'm_statusColumnHeader.Width'): ('int', '100'),
    ('LibraryUpdateSetupView', 'chHiddenStatus.Width'): ('int', '0'),
    ('FileSystemSetupView', 'm_pathesColumnHeader.Width'): ('int', '330'),
    ('AudioOutputSetupView', 'm_messageLabel.Text'): 'StreamPoint plays your music through the audio output of this PC.',
    ('AudioOutputSetupView', 'm_message2Label.Text'): 'Click Test to play a short sound and check that you hear it.',
    ('AudioOutputSetupView', 'm_updateButton.Text'): 'Test',
    ('AudioOutputSetupView', 'm_message3Label.Text'): 'If you hear nothing, check the volume and the speakers.',
    ('MusicLibraryConfigurationView', 'm_sourceColumnHeader.Text'): 'Library',
    ('MusicLibraryConfigurationView', 'chHiddenStatus.Width'): ('int', '0'),
    ('MusicLibraryConfigurationView', 'm_summaryLabel.Text'): '',
    ('MusicLibraryConfigurationView', 'm_playersLabel.Text'): '',
    ('MusicLibraryConfigurationView', 'm_cancelUpdateButton.Text'): 'Cancel',
    ('MusicLibraryConfigurationView', 'gbAggregationProgress.Text'): 'Progress',
    ('MusicLibraryConfigurationView', 'm_totalSongsLabel.Text'): 'Songs:',
    ('MusicLibraryConfigurationView', 'm_radioLabel.Text'): 'Radios:',
}

# The music views: hand layouts, as their controls do not fit a plain stack in the wizard or settings page.
def _grid(box, x0, cols, names):
    g = {}
    for i, (label, value) in enumerate(names):
        col, row = i % cols, i // cols
        g[label] = [box, x0[col], 16 + 20 * row, 56, 18]
        g[value] = [box, x0[col] + 58, 16 + 20 * row, 50, 18]
    return g

_SUMMARY = [('m_totalSongsLabel', 'm_totalSongsTextLabel'), ('m_artistsLabel', 'm_artistsTextLabel'),
            ('m_albumsLabel', 'm_albumsTextLabel'), ('m_genresLabel', 'm_genresTextLabel'),
            ('m_playlistsLabel', 'm_playlistsTextLabel'), ('m_radioLabel', 'm_radioTextLabel')]
FIXED.update({
    'LibraryContentSetupView': {
        '$this': ['', 0, 0, 500, 380],
        'm_songsCheckBox': ['$this', 140, 100, 110, 20], 'm_playlistsCheckBox': ['$this', 252, 100, 110, 20],
        'm_radioStationsCheckBox': ['$this', 364, 100, 128, 20],
        'm_aggregationModeLabel': ['$this', 140, 132, 352, 20], 'm_automaticRadioButton': ['$this', 140, 156, 352, 20],
        'm_manualRadioButton': ['$this', 140, 180, 352, 20], 'm_noneRadioButton': ['$this', 140, 204, 352, 20],
        'm_message3Label': ['$this', 140, 236, 352, 40],
    },
    'FileSystemSetupView': {
        'm_message2Label': ['$this', 140, 100, 352, 18], 'm_foldersListView': ['$this', 140, 120, 352, 70],
        'm_addButton': ['$this', 140, 194, 80, 24], 'm_removeButton': ['$this', 226, 194, 80, 24],
        'm_subFoldersCheckBox': ['$this', 316, 196, 176, 20],
        'm_aggregationModeLabel': ['$this', 140, 222, 352, 18], 'm_automaticRadioButton': ['$this', 140, 240, 352, 18],
        'm_manualRadioButton': ['$this', 140, 258, 352, 18], 'm_noneRadioButton': ['$this', 140, 276, 352, 18],
        'm_message3Label': ['$this', 140, 298, 352, 18],
    },
    'LibrarySetupView': {
        '$this': ['', 0, 0, 500, 380],
        'm_iTunesCheckBox': ['$this', 140, 100, 200, 20], 'lbl2LibraryNotInstalledMessage': ['$this', 344, 102, 148, 18],
        'm_musicMatchCheckBox': ['$this', 140, 124, 200, 20], 'lbl3LibraryNotInstalledMessage': ['$this', 344, 126, 148, 18],
        'm_windowsMediaPlayerCheckBox': ['$this', 140, 148, 200, 20], 'lbl1LibraryNotInstalledMessage': ['$this', 344, 150, 148, 18],
        'm_message3Label': ['$this', 140, 174, 352, 44], 'm_fileSystemCheckBox': ['$this', 140, 222, 352, 20],
        'm_message4Label': ['$this', 140, 246, 352, 60],
    },
    # The progress and status boxes share the place under the list; the views hide them by moving them out of view.
    'LibraryUpdateSetupView': dict({
        '$this': ['', 0, 0, 500, 380],
        'm_message2Label': ['$this', 140, 64, 352, 32],
        'm_librariesListView': ['$this', 140, 100, 352, 64],
        'gbAggregationProgress': ['$this', 140, 174, 352, 34], 'waitingBar': ['gbAggregationProgress', 8, 14, 336, 12],
        'gbStatus': ['$this', 140, 169, 352, 40], 'txtStatus': ['gbStatus', 6, 14, 340, 22],
        'm_updateButton': ['$this', 140, 214, 96, 24], 'm_cancelUpdateButton': ['$this', 240, 214, 96, 24],
        'm_summaryLabel': ['$this', 340, 218, 152, 18],
        'm_summaryGroupBox': ['$this', 140, 244, 352, 62],
    }, **_grid('m_summaryGroupBox', [8, 124, 240], 3, _SUMMARY)),
    'MusicLibraryConfigurationView': dict({
        '$this': ['', 0, 0, 476, 416],
        'm_musicLibraryListView': ['$this', 8, 8, 456, 100],
        'gbAggregationProgress': ['$this', 8, 112, 456, 34], 'waitingBar': ['gbAggregationProgress', 8, 14, 440, 12],
        'gbStatus': ['$this', 8, 112, 456, 60], 'txtStatus': ['gbStatus', 8, 16, 440, 38],
        'm_updateAllButton': ['$this', 8, 176, 100, 24], 'm_modifyButton': ['$this', 116, 176, 100, 24],
        'm_updateButton': ['$this', 224, 176, 100, 24], 'm_cancelUpdateButton': ['$this', 332, 176, 100, 24],
        'm_summaryLabel': ['$this', 8, 206, 456, 18],
        'm_summaryGroupBox': ['$this', 8, 228, 300, 82], 'm_playersLabel': ['$this', 316, 234, 148, 76],
    }, **_grid('m_summaryGroupBox', [8, 152], 2, _SUMMARY)),
})


def entry(cls, k, c, prop, t, ctype, geom, tab, parents, kind):
    short = ctype.split('.')[-1]
    if (cls, k) in TEXTS:
        v = TEXTS[(cls, k)]
        return data(k, v[1], qualified(v[0])) if isinstance(v, tuple) else data(k, v)
    if t is None:
        if prop == 'Text':
            if cls == 'SetupView' and c in ('$this', 'm_titleLabel'):
                return data(k, 'StreamPoint setup')
            if c == 'm_commandPanelGroupBox':
                return data(k, '')
            if c == '$this':
                return data(k, words(cls) if kind is not WIZARD else words(cls) + ' setup')
            if c == 'm_titleLabel':
                return data(k, words(cls) + (' setup' if 'Setup' in cls or 'Hardware' in cls else ''))
            if c == 'm_messageLabel':
                return data(k, 'Choose the options of this step, then click Next to go on.' if kind is WIZARD else words(cls))
            if short in ('TextBox', 'ComboBox', 'ListView', 'ListViewFixedHeader', 'PictureBox', 'GradientWaitingBar', 'ProgressBar', 'Panel', 'Explorer',
                         'RichTextBox', 'TreeView', 'PropertyGrid', 'Splitter', 'ListBox', 'CheckedListBox', 'NumericUpDown', 'TabControl', 'SortableListView', 'StatusBar'):
                return data(k, '')
            w = words(c)
            if short == 'Label' and not w.endswith(':') and size_for(ctype, c, 100)[1] == 20:
                w += ':'
            return data(k, w)
        if prop == 'ToolTip':
            return data(k, words(c))
        if prop == 'HelpNamespace':
            return data(k, 'StreamPoint.chm')
        return data(k, '')
    g = geom.get(c)
    if prop == 'Location':
        return data(k, '%d, %d' % (g[1], g[2]), qualified(t))
    if prop in ('Size', 'ClientSize'):
        return data(k, '%d, %d' % (g[3], g[4]), qualified(t))
    if t.endswith('Image') or t.endswith('Icon') or t.endswith('Bitmap') or t.endswith('ImageListStreamer'):
        return NULL % k
    if t.endswith('TreeNode'):
        # A node named after the tree, binary-serialized as Mono writes a TreeNode.
        return ('  <data name="%s" mimetype="application/x-microsoft.net.object.binary.base64">\n    <value>%s</value>\n  </data>\n'
                % (k, TREENODE))
    if t == 'System.Drawing.Font':
        if c == 'm_titleLabel':
            return data(k, 'Microsoft Sans Serif, 9.75pt, style=Bold', qualified(t))
        return data(k, 'Microsoft Sans Serif, 8.25pt', qualified(t))
    if t == 'bool':
        v = {'AutoSize': 'False', 'AutoScroll': 'True' if kind is SETTINGS and c == '$this' else 'False',
             'Multiline': 'True' if short == 'TextBox' and size_for(ctype, c, 100)[1] > 20 else 'False',
             'Checked': 'False'}.get(prop, 'True')
        return data(k, v, qualified(t))
    if t == 'int':
        if prop == 'TabIndex':
            p = parents.get(c, '$this')
            tab[p] = tab.get(p, -1) + 1
            return data(k, str(tab[p]), qualified(t))
        v = {'ImageIndex': -1, 'Width': 140, 'MaxLength': 32767, 'MaxDropDownItems': 8, 'ItemHeight': 13}.get(prop, 0)
        if prop.startswith('DockPadding'):
            v = 2
        return data(k, str(v), qualified(t))
    if t in ('System.Single', 'float') or t.endswith('.float'):
        return data(k, '1', 'System.Single, mscorlib')
    if t == 'char':
        return data(k, '*' if 'password' in c.lower() else '', qualified(t))
    if t.endswith('AnchorStyles'):
        if c == 'm_commandPanelGroupBox':
            return data(k, 'Bottom, Left, Right', qualified(t))
        return data(k, 'Top, Left', qualified(t))
    if t.endswith('DockStyle'):
        if (cls, c) in DOCK:
            return data(k, DOCK[(cls, c)], qualified(t))
        return data(k, 'Fill' if (cls, c) == ('Explorer', 'm_panel') else 'None', qualified(t))
    if t.endswith('ContentAlignment'):
        v = 'MiddleCenter' if prop == 'ImageAlign' or (prop == 'TextAlign' and short == 'Button') else 'MiddleLeft'
        if prop == 'TextAlign' and short == 'Label':
            v = 'TopLeft'
        return data(k, v, qualified(t))
    enums = {'RightToLeft': 'No', 'ImeMode': 'NoControl', 'HelpNavigator': 'AssociateIndex',
             'FlatStyle': 'Standard', 'Appearance': 'Normal', 'HorizontalAlignment': 'Left', 'Shortcut': 'None',
             'ListViewAlignment': 'Top', 'FormStartPosition': 'CenterScreen', 'ScrollBars': 'Vertical',
             'PictureBoxSizeMode': 'CenterImage', 'BorderStyle': 'None'}
    enums.update({'RichTextBoxScrollBars': 'Both', 'View': 'Details', 'ColumnHeaderStyle': 'Clickable',
                  'SelectionMode': 'One', 'ComboBoxStyle': 'DropDownList', 'TabAlignment': 'Top',
                  'TabAppearance': 'Normal', 'TreeViewAction': 'Unknown', 'Orientation': 'Horizontal',
                  'TickStyle': 'BottomRight', 'LeftRightAlignment': 'Right', 'CharacterCasing': 'Normal',
                  'ImageLayout': 'Tile', 'SizeGripStyle': 'Auto', 'FormBorderStyle': 'Sizable',
                  'FormWindowState': 'Normal', 'PropertySort': 'CategorizedAlphabetical',
                  'ColorDepth': 'Depth8Bit', 'ScrollBar': 'None'})
    e = t.split('.')[-1]
    if e in enums:
        return data(k, enums[e], qualified(t))
    if t == 'System.Drawing.Size':
        return data(k, {'AutoScaleBaseSize': '5, 13', 'ImageSize': '16, 16'}.get(prop, '0, 0'), qualified(t))
    if t.endswith('LinkArea'):
        return data(k, '0, 0', qualified(t))
    if t == 'System.Drawing.Point':
        return data(k, '0, 0', qualified(t))
    raise SystemExit('no value for %s (%s) in %s' % (k, t, cls))


HEADER = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype">
    <value>text/microsoft-resx</value>
  </resheader>
  <resheader name="version">
    <value>2.0</value>
  </resheader>
  <resheader name="reader">
    <value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>
  </resheader>
  <resheader name="writer">
    <value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>
  </resheader>
'''

if __name__ == '__main__':
    root = os.getcwd() + '/'
    for p in sys.argv[1:]:
        if 'ResourceManager(typeof' not in re.sub(r'\(\s*typeof\s*\(', '(typeof(', open(p, encoding='utf-8-sig', errors='replace').read()):
            continue
        resx, name = emit(p)
        print('    <EmbeddedResource Include="$(Root)%s" LogicalName="%s.resources" />' % (os.path.relpath(resx, root), name))
