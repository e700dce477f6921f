using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Reflection;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using Calbelia.Menu;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;


namespace Calbelia.StreamPoint.Monitor
{
    /// <summary>
    /// The type of each memory resource includes an associated XSL file that acts in a similar matter.
    /// This class is associated with a XSL file and is responsible for invoking the requested
    /// transformation on the provided XmlVarNode.
    /// </summary>
    public class MemoryXsltConverter
    {
        private string m_filename;

        public MemoryXsltConverter(string filename)
        {
            m_filename = filename;
        }

        /// <summary>
        /// Returns the name of this XSL transform.
        /// </summary>
        public string Name
        {
            get
            {
                // The file name without its extension is split on '_', and the first segment is
                // the name. For example, "menu_item.xsl" gives "menu".
                string[] segments = Path.GetFileNameWithoutExtension(m_filename).Split('_');
                return segments[0];
            }
        }

        /// <summary>
        /// Returns the extension of this XSL transform.  Returns '*' if an extension does not exist.
        /// </summary>
        public string Extension
        {
            get
            {
                string[] segments = Path.GetFileNameWithoutExtension(m_filename).Split('_');
                // For example, "menu.xsl" has no '_' and gives "*", and "menu_item.xsl" gives
                // "item". Segments after the second are ignored.
                if (segments.Length > 1)
                    return segments[1];
                else
                    return "*";
            }
        }

        /// <summary>
        /// Returns a the string of a transformation on the XNode applied with 'm_filename'.
        /// </summary>
        public string Convert(XmlVarNode XNode)
        {
            // Invoke the transform and return the results as a string
            string result = null;
            try
            {               
                result = XNode.XslTransform(m_filename, null);
            }
            catch (XmlException ex)
            {
                Display.Error("Error while parsing the XSLT file " + m_filename + "\r\n" + ex.Message);
                return null;
            }

            return result;
        }
    }

    public class MethodInvoker
    {
        private object m_memoryObject;
        private MethodInfo m_methodInfo;
        private TreeNodeCustom m_treeNode;
        private MonitorActionAttribute m_monitorActionAttribute;
        private IDevice m_device;
        private IMemoryDisplay m_memoryDisplay;

        public MethodInvoker(
            object                    memoryObject, 
            MethodInfo                methodInfo, 
            MonitorActionAttribute    monitorActionAttribute, 
            TreeNodeCustom            treeNode, 
            IDevice                   device,
            IMemoryDisplay            memoryDisplay)
        {
            m_memoryObject              = memoryObject;
            m_methodInfo                = methodInfo;
            m_monitorActionAttribute    = monitorActionAttribute;
            m_treeNode                  = treeNode;
            m_device                    = device;
            m_memoryDisplay             = memoryDisplay;        
        }

        /// <summary>
        /// Event handler that invokes the method named by the monitor action attribute.
        /// </summary>
        public void OnInvoke(object sender, EventArgs e)
        {
            // The action name is resolved against the public methods of this class. The method is
            // invoked with no arguments, so it must take no parameters.
            MethodInfo method = this.GetType().GetMethod(m_monitorActionAttribute.MethodToInvoke);
            if (method == null)
            {
                Display.Error("The Monitor does not implement the method "+ m_monitorActionAttribute.MethodToInvoke);
                return;
            }

            try
            {
                // Exceptions thrown inside the invoked method arrive wrapped in a
                // TargetInvocationException.
                method.Invoke(this, null);
            }
            catch(Exception ex)
            {
                Display.Exception(ex);
                return;
            }
        }

        /// <summary>
        /// Displays the content of the memory page holding 'm_memoryObject'.
        /// </summary>
        public void ShowMemoryPage()
        {
            m_memoryDisplay.Clear();

            IMemoryBlock memoryBlock = (IMemoryBlock)m_memoryObject;
            m_memoryDisplay.DisplayVirtualMemoryContent(
                ((IMemoryBlock)m_memoryObject).Pointer.Page, 
                memoryBlock.Offset, memoryBlock.Size);
        }

        /// <summary>
        /// Invokes a memory builder to create a new menu item and appends it to the child 
        /// menu list of the IMenuItem object represented by 'm_memoryObject'.
        /// </summary>
        public void InvokeMemoryBuilder()
        {
            IMenuBase menuBase = ((IMenuMemoryObject)(IMenuItemCollectionMemoryObject)m_memoryObject).MenuComponent;
            IMemoryPage memoryPage = ((IMemoryBlock)((MenuComponentTag)menuBase.Tag).MemoryObject).Pointer.Page;

            // Invalidate existing memory before we try to build a new menu item over existing memory
            if (memoryPage.PhysicalMemoryState != PhysicalMemoryPageState.VirtualOnly)
                memoryPage.IsDirtyInPhysicalMemory = true;

            foreach (IMenuItem menuItem in menuBase.Items)
            {
                memoryPage = ((IMemoryBlock)((MenuComponentTag)menuItem.Tag).MemoryObject).Pointer.Page;
                if (memoryPage.PhysicalMemoryState != PhysicalMemoryPageState.VirtualOnly)
                    memoryPage.IsDirtyInPhysicalMemory = true;
            }

            CallMemoryBuilderDialog f = new CallMemoryBuilderDialog(m_monitorActionAttribute.MethodParameter);
            bool success = false;

            // The dialog is shown again after a missing or unknown builder name. Only Cancel or a
            // successful build ends the loop.
            do
            {
                // Wait for user input
                if (DialogResult.Cancel == Dialog.Show(f))
                    return;

                string builder = f.XmlDoc.GetVariable("@builder", "");
                if (0 == builder.Length)
                {
                    Display.Error("The attribute 'builder' is missing");
                    continue;
                }

                // Get the selected memory builder object from the device
                IMemoryBuilder memoryBuilder = ((IMediaRemoteDevice)m_device).MemoryBuilders[builder];
                if (null == memoryBuilder)
                {
                    Display.Error("Could not find a memory builder named '" + builder + "'");
                    continue;
                }

                // f.Count items are built from the same XML document. AutoIncrement runs after
                // each build so that the next item differs.
                for (int i = 0; i < f.Count; i++)
                {
                    // Get the IMenuItem object and add it to the child list of the menu item represented by 'm_memoryObject'
                    menuBase.Items.Add((IMenuItem)memoryBuilder.Build(f.XmlDoc, 0, -1));
                    f.AutoIncrement();
                }

                success = true;
            }
            while (!success);
            
            ((IMediaRemoteDevice)m_device).PhysicalMemoryManager.InvalidateDirtyPages();
        }

        /// <summary>
        /// Handles deleting the menu item represented by 'm_memoryObject'
        /// </summary>
        public void DeleteMenuItem()
        {
            // Only an IMenuItem has a parent to delete from; other menu components are left
            // untouched. Dirty pages are invalidated in either case.
            IMenuBase menuBase = ((IMenuMemoryObject)m_memoryObject).MenuComponent;
            if (menuBase is IMenuItem)
            {
                ((MenuComponentTag)((IMenuItem)menuBase).Parent.Tag)
                    .DeleteChildMenuItem((IMenuItem)menuBase, m_device as IMediaRemoteDevice);
            }

            // Invalidate phsycial memory
            ((IMediaRemoteDevice)m_device).PhysicalMemoryManager.InvalidateDirtyPages();
        }

        /// <summary>
        /// Handles deleting all child menu items of 'm_memoryObject'
        /// </summary>
        public void DeleteAllChildMenuItems()
        {
            IMenuBase menuBase = (m_memoryObject as IMenuMemoryObject).MenuComponent;
            (menuBase.Tag as MenuComponentTag).DeleteAllChildMenuItems(m_device as IMediaRemoteDevice);

            // Invalidate phsycial memory
            (m_device as IMediaRemoteDevice).PhysicalMemoryManager.InvalidateDirtyPages();
        }

        /// <summary>
        /// Reads the SelectedRowOffset from a Menu Device's physical memory directly and displays it in a message box.
        /// </summary>
        public void ReadSelectedRowOffsetInPhysicalMemory()
        {
            IMemoryPage memoryPage = ((IMemoryBlock)(m_memoryObject as IMenuItemCollectionMemoryObject)).Pointer.Page;
            // The read happens only when the page is currently in physical memory. Otherwise
            // nothing is shown.
            if (memoryPage.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
            {            
                byte[] data = (m_device as IMediaRemoteDevice).AtlantaMediaRemote.ReadData(memoryPage.PhysicalBaseAddress, 
                    (m_memoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffsetVirtualAddress & 0xFF, 1);
                System.Windows.Forms.MessageBox.Show(string.Format("SelectedRowOffset = 0x{0:X02}", data[0]));
            }
        }

        /// <summary>
        /// Handler for 'SimulateUserAction' actions.  Opens a dialog for the user to simulate a user action.
        /// </summary>
        public void SimulateUserAction()
        {
            ILeafMenuItemMemoryObject action = (ILeafMenuItemMemoryObject)m_memoryObject;
            SimulateUserActionDialog d = new SimulateUserActionDialog(action, (Component)m_device);
            Dialog.Show(d);
        }

        /// <summary>
        /// Exports the selected memory object as a font map, where 'm_memoryObject' is a Small Character Map resource object.
        /// </summary>
        public void ExportSmallCharacterMap()
        {
            ExportCharacterMap(true);
        }

        /// <summary>
        /// Exports the selected memory object as a font map, where 'm_memoryObject' is a Big Character Map resource object.
        /// </summary>
        public void ExportBigCharacterMap()
        {
            ExportCharacterMap(false);
        }

        /// <summary>
        /// Opens a font dialog initialized with the font of the Character Map resource represented by 'm_memoryObject'.
        /// </summary>
        public void EditCharacterMap()
        {
            ICharacterMapResource resource = ((ICharacterMapResourceMemoryObject)m_memoryObject).CharacterMapResource;
            FontDialog fontDialog = new FontDialog();
            fontDialog.FontMustExist = true;
            fontDialog.ShowEffects = false;
            fontDialog.ShowHelp = false;
            fontDialog.ShowColor = false;
            fontDialog.ShowApply = false;
            fontDialog.ScriptsOnly = true;
            fontDialog.Font = resource.Font;
            fontDialog.ShowDialog();
        }

        /// <summary>
        /// Exports the selected memory object as a font map, where 'm_memoryObject' is a
        /// Small Character Map or Big Character Map resource object.
        /// </summary>
        /// <param name="small">Whether to use the Small Character Map or Big Character Map resource object</param>
        private void ExportCharacterMap(bool small)
        {
            // Open a save file dialog box to select the export file
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Character Map Export";
            dlg.Filter = "Binary files (*.h)|*.h";
            // The default file name selects the guard and symbol prefix used in the header: small
            // or big.
            dlg.FileName = small ? "font_small.h" : "font_big.h";
           
            if(DialogResult.OK == dlg.ShowDialog())
            {            
                ICharacterMapResourceMemoryObject memoryObject = (ICharacterMapResourceMemoryObject)m_memoryObject;

                // Get the total length of the character map resource
                int resourceLength = 0;
                // A resource can span a chain of chunks linked by ContinuationMemoryObject. The
                // first pass sums the payload sizes so the second pass can copy them into one
                // contiguous buffer.
                for (IResourceMemoryObject chunk = memoryObject; null != chunk; chunk = chunk.ContinuationMemoryObject)
                    resourceLength += chunk.Payload.Length;

                // Combine the payloads of all resource chunks
                byte[] resource = new byte[resourceLength];
                int destOffset = 0;
                for (IResourceMemoryObject chunk = memoryObject; null != chunk; chunk = chunk.ContinuationMemoryObject)
                {
                    chunk.Payload.CopyTo(resource, destOffset);
                    destOffset += chunk.Payload.Length;
                }
                
                // Parse the resource
                int offset = 1;   // Skip the resource ID
                int height = Convert.ToInt32(resource[offset]);
                offset++;
                byte asciiSignedOffset = resource[offset];
                offset++;   // Skip the ASCII signed offset
                int count = Convert.ToInt32(resource[offset]);
                offset++;
                byte[] charWidths = new byte[count];
                // The source index 4 is fixed. It matches 'offset' only because exactly three
                // header bytes follow the ID.
                Buffer.BlockCopy(resource, 4, charWidths, 0, count);
                offset += count;
                
                ushort[] charOffsets = new ushort[count];
                for (int i = 0; i < count; i++)
                {
                    // Offsets are stored big-endian, two bytes per character. For example, bytes
                    // 0x01, 0x20 give 0x0120.
                    charOffsets[i] = Convert.ToUInt16((resource[offset] << 8) + resource[offset + 1]);
                    offset += 2;
                }

                // Everything after the offset table is bitmap data. If the payload ends early,
                // this length goes negative and the array allocation throws.
                byte[] bitmapBytes = new byte[resource.Length - offset];
                Buffer.BlockCopy(resource, offset, bitmapBytes, 0, bitmapBytes.Length);
                offset += bitmapBytes.Length;

                // Generate the .h file with the necessary data
                GenerateFontHeaderFile(dlg.FileName, memoryObject.CharacterMapResource.Font.ToString(), 
                    height, charWidths, count, asciiSignedOffset, charOffsets, bitmapBytes, small);
            }
        }

        private void GenerateFontHeaderFile(string filePath, string fontDescription, int fontHeight,
            byte[] charWidths, int charCount, byte asciiSignedOffset, ushort[] charOffsets,
            byte[] bitmapBytes, bool small)
        {
            string s = small ? "small" : "big";
            string s2 = s.ToUpper();
            
            TextWriter tw = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite));
            // The include guard and the FONT_ macros embed the upper-case size name, so a small
            // and a big header can be included together.
            tw.WriteLine("#ifndef _FONT_{0}_H_", s2);
            tw.WriteLine("#define _FONT_{0}_H_", s2);
            tw.WriteLine();
            tw.WriteLine("// " + fontDescription);
            tw.WriteLine();
            tw.WriteLine("#include \"global.h\"");
            tw.WriteLine();
            tw.WriteLine("#define FONT_{0}HEIGHT {1}", s2, fontHeight);
            tw.WriteLine();
            tw.WriteLine("#define FONT_{0}COUNT  {1}", s2, charCount);
            // The offset is written as two hex digits, for example 0x20.
            tw.WriteLine("#define FONT_{0}OFFSET 0x{1:X02}", s2, asciiSignedOffset);
            tw.WriteLine();
        
            #region Variable definitions

            tw.WriteLine();
            // The arrays are defined only where _FONT_ALLOCATE_ is defined. Every other includer
            // gets the EXTERN declarations below.
            tw.WriteLine("#ifdef _FONT_ALLOCATE_");
            tw.WriteLine();

            tw.WriteLine("PUBLIC UINT16 font_{0}_offset_fix[] =", s);
            tw.WriteLine("{");
            tw.Write("  ");
            for (int i = 0; i < charCount; i++)
            {
                tw.Write("0x{0:X04}", charOffsets[i]);
                if (i < charCount - 1)
                    tw.Write(", ");
            }
            tw.WriteLine();
            tw.WriteLine("};");
            tw.WriteLine();

            tw.WriteLine("PUBLIC UINT8 font_{0}_width_fix[] =", s);
            tw.WriteLine("{");
            tw.Write("  ");
            for (int i = 0; i < charCount; i++)
            {
                tw.Write("0x{0:X02}", charWidths[i]);
                if (i < charCount - 1)
                    tw.Write(", ");
            }
            tw.WriteLine();
            tw.WriteLine("};");
            tw.WriteLine();

            // The bitmap array is declared in two ways: as 'code' data for the BC2042 target and
            // as a plain array for the PC target. Both declarations share the same initializer.
            tw.WriteLine("#ifdef TARGET_BC2042");
            tw.WriteLine("PUBLIC UINT8 code font_{0}Bitmap[] =", s);
            tw.WriteLine("#endif /* TARGET_BC2042 */");
            tw.WriteLine();

            tw.WriteLine("#ifdef TARGET_PC");
            tw.WriteLine("PUBLIC UINT8 font_{0}Bitmap[] =", s);
            tw.WriteLine("#endif /* TARGET_PC */");
            tw.Write("{");

            int offsetBuilder = 0;
            // An empty bitmap produces an empty initializer, "{" followed by "};".
            if (bitmapBytes.Length > 0)
            {
                // The last byte is left out of the loop so it can be written below without a
                // trailing comma.
                for (int i = 0; i < bitmapBytes.Length - 1; i++)
                {
                    // A new output line starts wherever a byte index equals the next character
                    // offset, so each character's bitmap begins on its own line. This works only
                    // while the offsets are in ascending order; otherwise later offsets are never
                    // reached.
                    if ((offsetBuilder < charOffsets.Length) && (charOffsets[offsetBuilder] == i))
                    {
                        tw.WriteLine();
                        tw.Write("  ");
                        offsetBuilder++;
                    }

                    tw.Write("0x{0:X02}, ", bitmapBytes[i]);
                }
                // The last byte never starts a new line, even if a character offset points at it.
                tw.WriteLine("0x{0:X02}", bitmapBytes[bitmapBytes.Length - 1]);
            }

            tw.WriteLine("};");
            tw.WriteLine();
            
            #endregion

            #region Function definitions

            tw.WriteLine("#else /* FONT_ALLOCATE */");
            tw.WriteLine();

            tw.WriteLine("EXTERN UINT8 font_{0}_width_fix[];", s);
            tw.WriteLine();

            tw.WriteLine("#ifdef TARGET_BC2042");
            tw.WriteLine("EXTERN UINT8 code font_{0}Bitmap[];", s);
            tw.WriteLine("#endif /* TARGET_BC2042 */");
            tw.WriteLine();

            tw.WriteLine("#ifdef TARGET_PC");
            tw.WriteLine("EXTERN UINT8 font_{0}Bitmap[];", s);
            tw.WriteLine("#endif /* TARGET_PC */");
            tw.WriteLine();

            tw.WriteLine("EXTERN UINT16 font_{0}_offset_fix[];", s);
            tw.WriteLine();

            tw.WriteLine("#endif /* FONT_ALLOCATE */");
            tw.WriteLine();

            #endregion

            tw.WriteLine("#endif /* _FONT_H_ */");
            tw.Close();   
        }

        /// <summary>
        /// Performs search on visual children of a tree representing a memory structure.
        /// </summary>
        public void PerformSearch()
        {
            TreeNodeCustom rootNode = m_treeNode;
            System.Windows.Forms.TreeView treeView = rootNode == null ? null : rootNode.TreeView;
            ArrayList visualChildren = m_memoryDisplay.GetChildNodes();

            // Without a tree node there is no tree to search, so the method returns before the
            // view is hidden.
            if (rootNode == null)
            {
                return;
            }

            // The tree is hidden while it is expanded and searched, then made visible again at the
            // end on every path past the null check.
            treeView.Visible = false;
          
            // The collection is reset to hold only the root before ExpandAll. The search then
            // walks whatever the collection holds afterwards.
            visualChildren.Clear();
            visualChildren.Add(rootNode);
            rootNode.ExpandAll();

            SearchMemoryMapForm search = new SearchMemoryMapForm();
            if (search.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ArrayList matchingNodes = new ArrayList();
                foreach (System.Windows.Forms.TreeNode node in visualChildren)
                {
                    TreeNodeCustom tn = (TreeNodeCustom)node;
                    // The match is a case-sensitive substring test on the node's text.
                    if (node.Text.IndexOf(search.TextToBeSearched, 0) != -1)
                    {
                        matchingNodes.Add(node);
                    }
                }

                if (matchingNodes.Count > 0)
                {
                    SearchResultForm srf = new SearchResultForm(matchingNodes);
                    srf.ShowDialog();
                    int selectedNodeIndex = srf.SelectedNodeIndex;
                    // A negative index means no result was picked. In that case the tree keeps its
                    // fully expanded state.
                    if (selectedNodeIndex >= 0)
                    {
                        System.Windows.Forms.TreeNode selectedNode = matchingNodes[selectedNodeIndex] as System.Windows.Forms.TreeNode;
                        // Sibling branches along the path are collapsed before the node is
                        // selected, so only the branch leading to the result stays open.
                        this.CollapseNodesNotInPathOf(selectedNode);
                        treeView.SelectedNode = selectedNode;
                        selectedNode.Collapse();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Sorry no match");
                    treeView.CollapseAll();
                }                    
            }

            treeView.Visible = true;                 
        }        

        /// <summary>
        /// Exports a copy of the currently running Virtual Memory environment.
        /// </summary>
        public void ExportVirtualMemory()
        {
            IMediaRemoteDevice imrd = m_memoryObject as IMediaRemoteDevice;
            IVirtualMemoryManagement ivmm = imrd.VirtualMemoryManager;

            m_memoryDisplay.DumpVirtualMemory();
        }

        /// <summary>
        /// If the results of a search is found, this method will ensure that all nodes
        /// except for the branch with the selected node are collapsed.
        /// 
        /// This method has the effect of concentrating on the branch in which 
        /// the selected node resides.
        /// 
        /// </summary>
        private void CollapseNodesNotInPathOf(System.Windows.Forms.TreeNode selectedNode)
        {
            // The walk moves up one level per pass, collapsing every sibling of the current node,
            // and stops at a root node.
            while (selectedNode.Parent != null)
            {
                System.Windows.Forms.TreeNode parentNode = selectedNode.Parent;
                foreach (System.Windows.Forms.TreeNode node in parentNode.Nodes)
                {
                    if (node != selectedNode)
                    {
                        node.Collapse();
                    }
                }
                selectedNode = selectedNode.Parent;
            }
        }

    }
}
