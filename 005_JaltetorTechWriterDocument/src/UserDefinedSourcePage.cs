/*
 * Edits the topic outline of a document source: a tree of topic nodes kept in step with the
 * source's model, where the root topic names are held in order in Contents, each topic's child
 * names are held in its Subtopics list, and the topics themselves are held in Topics. Bind builds
 * a name-to-topic map and fills the tree from it, and selecting a node rebinds the name and title
 * boxes to that topic. The toolbar, the context menu and drag-and-drop each change the tree and
 * the matching name list together, so a node's index always equals its name's position in its
 * parent's list. Renames are committed when the name box loses focus, and are recorded in
 * RenamedItems unless the topic was created during this binding.
 */
using System;

using System.Collections.Generic;


using System.Windows.Forms;

using Jaltetor.TechWriter.Common;



using DevComponents.AdvTree;



namespace Jaltetor.TechWriter.Document {
	public partial class UserDefinedSourcePage : UserControl, IPropertyControl {



		#region Fields



		/// <summary>
		/// The source being edited; it is set by Bind, and every other method assumes Bind has
		/// already run.
		/// </summary>
		private DocumentSource mSource;

		/// <summary>
		/// True while the page is rebinding controls, so that TextChanged on the title box does not
		/// copy text into the tree; it starts true so that events raised before the first Bind are
		/// ignored.
		/// </summary>
		private bool mBindInProgress = true;



		private string mHeading;

		private string mSummary;



		/// <summary>
		/// Maps topic names to topics; tree-building and UniqueName look names up here, so it must
		/// be renamed and updated along with the model.
		/// </summary>
		private Dictionary<string, DocumentTopic> mTopicMap;

		/// <summary>
		/// Topics created since the last Bind; UpdateTopicName renames these without adding an
		/// entry to RenamedItems.
		/// </summary>
		private List<DocumentTopic> mAddedTopics;



        #endregion



        #region Properties



		public string Heading

		{

			get { return mHeading; }

			set { mHeading = value; }

		}



		public string Summary

		{

			get { return mSummary; }

			set { mSummary = value; }

		}



		public bool Skip

		{

			// This page always takes part and is never skipped.
			get { return false; }

		}



        #endregion



		#region Constructors and Initialization



		public UserDefinedSourcePage(UserDefinedSource source)

		{

			InitializeComponent();



			Heading = "Setup User-defined Topics";

			Summary = "Define the topics that you wish to include.";

			Bind(source);

		}



		#endregion



		#region Binding and Validation

        


        /// <summary>
        /// A source that is not a DocumentSource becomes null here, so the other overload throws
        /// ArgumentNullException.
        /// </summary>
        public void Bind(Project project, Source source)

		{


            Bind(source as DocumentSource);

		}



		public void Bind(DocumentSource source)

		{

            if (source == null) {
                throw new ArgumentNullException("source");
            }


			// Clears the record of added topics, so topics created during an earlier binding are
			// treated as existing ones from now on.
			mAddedTopics = new List<DocumentTopic>();

			mBindInProgress = true;

            mSource = source;



			// At least one topic must be defined

			if (source.Topics.Count == 0) {

				// The new topic is added to Topics and also to Contents; without the Contents
				// entry it would never appear in the tree, and Nodes[0] below would fail.
				DocumentTopic defaultTopic = new DocumentTopic();

				defaultTopic.TopicName = "New topic";

				source.Topics.Add(defaultTopic);

				source.Contents.Add(defaultTopic.TopicName);

			}



			mTopicMap = new Dictionary<string, DocumentTopic>();

			foreach (DocumentTopic topic in source.Topics) {

				// Dictionary.Add throws if two topics share a name, so names must be unique before
				// a source is bound.
				mTopicMap.Add(topic.Name, topic);

			}



            mTopicTree.Nodes.Clear();



			// Bind the tree



			BindTopics(mTopicTree.Nodes, source.Contents);

			// Cleared before ExpandAll and selection, so selecting the first node runs BindTopic
			// and fills the boxes.
			mBindInProgress = false;



			mTopicTree.ExpandAll();

			mTopicTree.SelectedNode = mTopicTree.Nodes[0];

		}



		private void BindTopic()

		{

			// The guard stays on while the boxes are rebound, because swapping bindings raises
			// TextChanged on the title box.
			mBindInProgress = true;



			Node node = mTopicTree.SelectedNode;

			if (node != null) {

				DocumentTopic topic = node.Tag as DocumentTopic;

				if (topic != null) {



					BindField(mNameBox, "Text", topic, "TopicName");

					BindField(mTitleBox, "Text", topic, "Title");



				}

			}



			mBindInProgress = false;

		}



		private void BindField(Control control, string property, object source, string member)

		{

			// Mono leaves a cleared binding listening to the control, where it would write the next
			// topic's values into the previous topic; it is stopped before it is cleared.
			foreach (Binding binding in control.DataBindings) {

				// Setting each old binding to Never first means that, even if it stays attached to
				// the control, it no longer writes into its topic.
				binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;

			}

			control.DataBindings.Clear();

			// OnPropertyChanged writes every keystroke straight into the topic, so TopicName is
			// already changed before the Leave handler checks the new name.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);

		}



		public bool IsValid(bool suppressMessages)

		{

			// Bind adds a default topic when the list is empty, so this check only fails after the
			// user has deleted every topic.
			if (mSource.Topics.Count == 0) {

				if (!suppressMessages) {

					MessageBox.Show("At least one topic must be provided.",

						"No topics found",

						MessageBoxButtons.OK,

						MessageBoxIcon.Warning);

				}



				return false;

			}



			return true;

		}



		#endregion



		#region Tree Node Utility Functions



		public void MoveUp()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				// Moving focus and pumping messages lets the name box's Leave handler commit any
				// pending rename before the lists, which refer to topics by name, are changed.
				mTopicTree.Focus();

				Application.DoEvents();

			}



            if (mTopicTree.SelectedNode != null && mTopicTree.SelectedNode.Tag != null)
            {

				Node topicNode = mTopicTree.SelectedNode;

				Node parentNode = topicNode.Parent;

				DocumentTopic topic = topicNode.Tag as DocumentTopic;

				if (topic != null) {

					if (parentNode != null) {

						DocumentTopic parentTopic = parentNode.Tag as DocumentTopic;

						if (parentTopic != null) {

							// The node index is also the name's position in Subtopics; for
							// example, index 2 is removed and then reinserted at 1, in both lists.
							int topicIndex = topicNode.Index;

							// The first child cannot move up, so nothing changes.
							if (topicIndex > 0) {



								parentTopic.Subtopics.RemoveAt(topicIndex);

								parentNode.Nodes.RemoveAt(topicIndex);



								// The name is taken from the topic; this is correct because any
								// pending rename was committed by the focus change above.
								parentTopic.Subtopics.Insert(topicIndex - 1, topic.TopicName);

								parentNode.Nodes.Insert(topicIndex - 1, topicNode);

								mTopicTree.SelectedNode = topicNode;

							}

						}

					} else {

						int topicIndex = topicNode.Index;

						if (topicIndex > 0) {



							// Root topics are reordered in Contents, in the same way that children
							// are reordered in their parent's Subtopics.
							mSource.Contents.RemoveAt(topicIndex);

							mTopicTree.Nodes.RemoveAt(topicIndex);



							mSource.Contents.Insert(topicIndex - 1, topic.TopicName);

                            mTopicTree.Nodes.Insert(topicIndex - 1, topicNode);

                            mTopicTree.SelectedNode = topicNode;

                        }

					}

				}

			}

		}



		public void MoveDown()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				mTopicTree.Focus();

				Application.DoEvents();

			}



            if (mTopicTree.SelectedNode != null && mTopicTree.SelectedNode.Tag != null)
            {

				Node topicNode = mTopicTree.SelectedNode;

				Node parentNode = topicNode.Parent;

				DocumentTopic topic = topicNode.Tag as DocumentTopic;

				if (topic != null) {

					if (parentNode != null) {

						DocumentTopic parentTopic = parentNode.Tag as DocumentTopic;

						if (parentTopic != null) {

							int topicIndex = topicNode.Index;

							// The bound comes from the model's count; because the tree mirrors the
							// list, it is also the last valid node index plus one.
							if (topicIndex + 1 < parentTopic.Subtopics.Count) {



								parentTopic.Subtopics.RemoveAt(topicIndex);

								parentNode.Nodes.RemoveAt(topicIndex);



								parentTopic.Subtopics.Insert(topicIndex + 1, topic.TopicName);

								parentNode.Nodes.Insert(topicIndex + 1, topicNode);

								mTopicTree.SelectedNode = topicNode;

							}

						}

					} else {

						int topicIndex = topicNode.Index;

						if (topicIndex + 1 < mSource.Contents.Count) {



							mSource.Contents.RemoveAt(topicIndex);

							mTopicTree.Nodes.RemoveAt(topicIndex);



							mSource.Contents.Insert(topicIndex + 1, topic.TopicName);

                            mTopicTree.Nodes.Insert(topicIndex + 1, topicNode);

                            mTopicTree.SelectedNode = topicNode;

                        }

					}

				}

			}

		}



		public void Promote()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				mTopicTree.Focus();

				Application.DoEvents();

			}



			// Move the current node up to be a sibling of its parent

            if (mTopicTree.SelectedNode != null && mTopicTree.SelectedNode.Tag != null)
            {

				Node topicNode = mTopicTree.SelectedNode;

				Node parentNode = topicNode.Parent;

				DocumentTopic topic = topicNode.Tag as DocumentTopic;

				// A root topic has no parent, so it cannot be promoted, and the call does nothing.
				if (topic != null && parentNode != null) {

					// Placing the topic at the parent's index plus one puts it directly after its
					// former parent. Removing the topic from that parent first does not shift the
					// parent's own index.
					int topicIndex = parentNode.Index + 1;

                    // When the parent is a root node, its Parent is null, so MoveTopic inserts the
                    // topic into the root Contents list.
                    MoveTopic(topic, topicNode, parentNode.Parent, topicIndex);

                }

			}

		}



		public void Demote()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				mTopicTree.Focus();

				Application.DoEvents();

			}



            if (mTopicTree.SelectedNode != null && mTopicTree.SelectedNode.Tag != null)
            {

				Node topicNode = mTopicTree.SelectedNode;

				Node parentNode = topicNode.Parent;

				DocumentTopic topic = topicNode.Tag as DocumentTopic;

				if (topic != null) {



					// Make the current node a child of its previous sibling

					Node demotedParent = null;



					if (parentNode != null) {



						// The topic goes under its previous sibling; a first child has no previous
						// sibling, so a new placeholder topic is created in its place to act as
						// the parent.
						if (topicNode.Index > 0) {

							demotedParent = parentNode.Nodes[topicNode.Index - 1];

						} else {

							DocumentTopic parentTopic = parentNode.Tag as DocumentTopic;

							if (parentTopic != null) {

								DocumentTopic sibling = new DocumentTopic();

								sibling.TopicName = UniqueName("New topic");



								demotedParent = CreateTopicNode(sibling);



								// Inserting at the topic's own index pushes the topic to index 1,
								// below the new placeholder, in both the tree and Subtopics.
								parentNode.Nodes.Insert(topicNode.Index, demotedParent);

								parentTopic.Subtopics.Insert(topicNode.Index, sibling.TopicName);



								// The placeholder is registered like any added topic, so it is
								// kept in the model and treated as new if it is renamed.
								mSource.Topics.Add(sibling);

								mTopicMap.Add(sibling.TopicName, sibling);

								mAddedTopics.Add(sibling);

							}

						}

					} else {

						if (topicNode.Index > 0) {

							demotedParent = mTopicTree.Nodes[topicNode.Index - 1];

						} else {

							DocumentTopic sibling = new DocumentTopic();

							sibling.TopicName = UniqueName("New topic");



							demotedParent = CreateTopicNode(sibling);



							mTopicTree.Nodes.Insert(topicNode.Index, demotedParent);

							mSource.Contents.Insert(topicNode.Index, sibling.TopicName);



							mSource.Topics.Add(sibling);

							mTopicMap.Add(sibling.TopicName, sibling);

							mAddedTopics.Add(sibling);

						}

					}



					if (demotedParent != null) {

                        // Appending at Nodes.Count makes the topic the last child of its new
                        // parent.
                        MoveTopic(topic, topicNode, demotedParent, demotedParent.Nodes.Count);

					}



				}

			}

		}



		private Node CreateTopicNode(DocumentTopic topic)

		{

			// The node shows the title, while Name and Tag carry the topic's identity; the image
			// shows whether the topic has children.
			Node result = new Node(topic.Title);
            result.Name = topic.TopicName;
			result.Tag = topic;

            if (topic.Subtopics.Count > 0)
            {
                result.ImageKey = "Closed";
                result.ImageExpandedKey = "Open";
            }
            else
            {
                result.ImageKey = result.ImageExpandedKey = "Topic";
            }



			return result;

		}



		public void AddTopicAsSibling()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				mTopicTree.Focus();

				Application.DoEvents();

			}



			Node currentNode = mTopicTree.SelectedNode;



			// With no selection, or a root selection, the new topic is added at root level.
			Node parent = currentNode == null ? null : currentNode.Parent;

			DocumentTopic topic = new DocumentTopic();



			if (parent != null) {

				DocumentTopic parentTopic = mTopicTree.SelectedNode.Parent.Tag as DocumentTopic;

				topic.TopicName = UniqueName("New topic");

				// A sibling is appended at the end of the parent's list, not directly after the
				// selected node; AddTopicToTree appends to the tree in the same way, so the two
				// stay aligned.
				parentTopic.Subtopics.Add(topic.TopicName);

			} else {

				topic.TopicName = UniqueName("New topic");

				mSource.Contents.Add(topic.TopicName);

			}



			mSource.Topics.Add(topic);

			mTopicMap.Add(topic.Name, topic);

			mAddedTopics.Add(topic);



			// Selecting the new node runs BindTopic, so the name and title boxes switch to the new
			// topic.
			mTopicTree.SelectedNode = AddTopicToTree(topic, parent);

		}



		public void AddTopicAsChild()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				mTopicTree.Focus();

				Application.DoEvents();

			}



            // A child can only be added under a selected node that has a topic attached.
            if (mTopicTree.SelectedNode != null && mTopicTree.SelectedNode.Tag != null)
            {

				Node currentNode = mTopicTree.SelectedNode;

				DocumentTopic topic = new DocumentTopic();

				DocumentTopic parentTopic = currentNode.Tag as DocumentTopic;

				topic.TopicName = UniqueName("New topic");



				mTopicTree.SelectedNode = AddTopicToTree(topic, currentNode);



				parentTopic.Subtopics.Add(topic.TopicName);

				mSource.Topics.Add(topic);



				mTopicMap.Add(topic.Name, topic);

				mAddedTopics.Add(topic);

			}

		}



		/// <summary>
		/// Appends a counter starting at 2 until the name is free; for example, if "New topic" and
		/// "New topic (2)" both exist, the result is "New topic (3)".
		/// </summary>
		private string UniqueName(string name)

		{

			string result = name;



			int count = 1;

			while (mTopicMap.ContainsKey(result)) {

				count++;

				result = string.Format("{0} ({1})", name, count);

			}



			return result;

		}



		/// <summary>
		/// Splits a path on the tree's separator (";") and looks up each segment in turn, passing
		/// along the node found for the previous segment. If any segment is not found, the
		/// selection stays as it is.
		/// </summary>
		private void SelectNode(string nodePath)

		{

			Node found = null;

			// FindNodeByText looks nodes up by their displayed text, so the segments must be topic
			// titles, not topic names.
			string[] names = nodePath.Split(mTopicTree.PathSeparator.ToCharArray());

			foreach (string name in names) {



				if (found == null) {

					found = mTopicTree.FindNodeByText(name);

				} else {

					found = mTopicTree.FindNodeByText(name, found, false);

				}



				if (found == null) {

					break;

				}

			}



			if (found != null) {

				mTopicTree.SelectedNode = found;

			}

		}



		/// <summary>
		/// Expands each node whose path was recorded, using the same segment-by-segment lookup as
		/// SelectNode; paths that no longer resolve are skipped.
		/// </summary>
		private void ExpandOpenNodes(List<string> openNodes)

		{

			Node found;

			string[] names;

			foreach (string nodePath in openNodes) {

				found = null;

				names = nodePath.Split(mTopicTree.PathSeparator.ToCharArray());



				foreach (string name in names) {



					if (found == null) {

						found = mTopicTree.FindNodeByText(name);

					} else {

						found = mTopicTree.FindNodeByText(name, found, false);

					}



					if (found == null) {

						break;

					}

				}



				if (found != null) {

					found.Expand();

				}



			}

		}



        /// <summary>
        /// Records the FullPath of each expanded node, and recurses only into expanded nodes, so
        /// only paths that are visible all the way down are collected.
        /// </summary>
        private void GatherOpenNodes(NodeCollection nodes, List<string> openNodes)
        {
            foreach (Node node in nodes) {
                if (node.Expanded) {
                    openNodes.Add(node.FullPath);
                    GatherOpenNodes(node.Nodes, openNodes);
                }
            }
        }



		/// <summary>
		/// Starts from the node's parent, so the node's own Tag is never returned; the result is
		/// the nearest ancestor tagged with a Content, or null.
		/// </summary>
		private Content FindNodeContent(Node node)

		{

			while (node.Parent != null) {

				node = node.Parent;



				Content topic = node.Tag as Content;

				if (topic != null) {

					return topic;

				}

			}



			return null;

		}



		private Node FindContentNode(Content content, Node parent)

		{



			return null;

		}



		/// <summary>
		/// Builds the tree depth-first from the name lists; a name with no matching topic in
		/// mTopicMap throws KeyNotFoundException.
		/// </summary>
		private void BindTopics(NodeCollection nodes, List<string> topics)

		{

			foreach (string name in topics) {

				Node node = CreateTopicNode(mTopicMap[name]);

                nodes.Add(node);



                BindTopics(node.Nodes, mTopicMap[name].Subtopics);

			}

		}



		private Node GetCurrentParentNode()

		{

			Node node = mTopicTree.SelectedNode;

            if (mTopicTree.Nodes.Count == 0) {

                return null;

            }


			if (node == null) {

				node = mTopicTree.Nodes[0];

			}


			while (node != null) {

				node = node.Parent;

			}



			return node;

		}



		private Node AddTopicToTree(DocumentTopic topic, Node parent)

		{

			// Appending keeps the tree aligned with callers that append the name to the end of the
			// matching list.
			Node result = CreateTopicNode(topic);



			if (parent != null) {

				parent.Nodes.Add(result);

                // Gaining a child switches the parent node to the folder images.
                parent.ImageKey = "Closed";
                parent.ImageExpandedKey = "Open";

			} else {

				mTopicTree.Nodes.Add(result);

			}



			return result;

		}



		private void RemoveTopic()

		{

			// Select the tree if the user was editing the name in the box

			if (mNameBox.Focused) {

				mTopicTree.Focus();

				Application.DoEvents();

			}



			Node topicNode = mTopicTree.SelectedNode;

			if (topicNode != null) {

				DocumentTopic topic = topicNode.Tag as DocumentTopic;

				if (topic != null) {



					// The node is detached first. Its subnodes stay attached to it, so the
					// recursive walk below can still reach them.
					RemoveTopic(topic, topicNode);

					RemoveTopicsFromSource(topic, topicNode);

				}

			}

		}



		/// <summary>
		/// Removes the topic and all its descendants from Topics and the map. Their names are not
		/// removed from the descendants' own Subtopics lists, because those lists disappear along
		/// with their owners.
		/// </summary>
		private void RemoveTopicsFromSource(DocumentTopic topic, Node topicNode)

		{

			mSource.Topics.Remove(topic);

            mTopicMap.Remove(topic.Name);



            foreach (Node subnode in topicNode.Nodes) {

                DocumentTopic subtopic = subnode.Tag as DocumentTopic;

                if (subtopic != null) {

                    RemoveTopicsFromSource(subtopic, subnode);

                }

			}

		}



		private void MoveTopic(DocumentTopic topic, Node topicNode, Node newParentNode, int index)

		{

			// The node keeps its subtree while it is moved, so children move with it; only the
			// topic's own name is moved between lists.
			RemoveTopic(topic, topicNode);

            InsertTopic(topic, topicNode, newParentNode, index);



            if (newParentNode != null) {

                newParentNode.Expand();

            }



			// The text is reset from the title, which may have been edited while the node was
			// selected.
			topicNode.Text = topic.Title;

			mTopicTree.SelectedNode = topicNode;

		}



		private void InsertTopic(DocumentTopic topic, Node topicNode, Node parentNode, int index)

		{

            if (parentNode != null) {

                parentNode.Nodes.Insert(index, topicNode);

                parentNode.ImageKey = "Closed";
                parentNode.ImageExpandedKey = "Open";

                DocumentTopic parentTopic = parentNode.Tag as DocumentTopic;

                if (parentTopic != null) {

                    // The index matches the insert into Nodes just above, which keeps node index
                    // and list position equal.
                    parentTopic.Subtopics.Insert(index, topic.TopicName);

                }



            } else {



                mTopicTree.Nodes.Insert(index, topicNode);



                mSource.Contents.Insert(index, topic.TopicName);

            }

		}



		private void RemoveTopic(DocumentTopic topic, Node topicNode)

		{

			Node parentNode = topicNode.Parent;

			if (parentNode != null) {

                parentNode.Nodes.Remove(topicNode);



				DocumentTopic parentTopic = parentNode.Tag as DocumentTopic;

				if (parentTopic != null) {



					// The name is removed by value, so it must still be the topic's current name.
					// This holds because of the focus change that commits renames first.
					parentTopic.Subtopics.Remove(topic.TopicName);

					// A parent left with no children goes back to the plain topic image.
					if (parentTopic.Subtopics.Count == 0) {

						parentNode.ImageKey = parentNode.ImageExpandedKey = "Topic";

					}



				}

			} else {

				mTopicTree.Nodes.Remove(topicNode);

				mSource.Contents.Remove(topic.TopicName);

			}

		}



		private bool UpdateTopicName(string name)

		{

			Node node = mTopicTree.SelectedNode;

			if (node != null) {

				DocumentTopic topic = node.Tag as DocumentTopic;

				if (topic != null) {



					string oldName = null;



					Node parentNode = node.Parent;

					if (parentNode != null) {



						DocumentTopic parentTopic = parentNode.Tag as DocumentTopic;

						if (parentTopic != null) {



							// The old name is read from the parent's list rather than from the
							// topic, because the name box binding has already overwritten
							// TopicName.
							oldName = parentTopic.Subtopics[node.Index];



							parentTopic.Subtopics[node.Index] = name;

						}

					} else {



						oldName = mSource.Contents[node.Index];

						mSource.Contents[node.Index] = name;

					}



					// The string comparison is by value, so leaving the box without changing the
					// text does nothing.
					if (oldName != name) {



						// A name already in the map is refused, and the list entry is restored, so
						// the model is left as it was before the edit.
						if (mTopicMap.ContainsKey(name)) {

							if (parentNode != null) {

								DocumentTopic previousParent = parentNode.Tag as DocumentTopic;

								if (previousParent != null) {

									previousParent.Subtopics[node.Index] = oldName;

								}

							} else {

								mSource.Contents[node.Index] = oldName;

							}

							// The name box binding has already written the refused name into the topic.
							topic.TopicName = oldName;

							return false;

						}



						mTopicMap.Remove(oldName);

						mTopicMap.Add(name, topic);



						// If the topic was renamed before, its entry is keyed by the name it had
						// when bound. That key is taken over, so renaming A to B and then B to C
						// is recorded as A to C. The loop breaks right after Remove, so the
						// dictionary is not enumerated again after it changes.
						foreach (string itemName in mSource.RenamedItems.Keys) {

							IDescribable item = mSource.RenamedItems[itemName];

							if (item == topic) {

								mSource.RenamedItems.Remove(itemName);

								oldName = itemName;

								break;

							}

						}



						// Topics created since Bind have no earlier name anywhere else, so no
						// rename is recorded for them.
						if (!mAddedTopics.Contains(topic)) {

							mSource.RenamedItems.Add(oldName, topic);

						}

					}

				}

			}



			return true;

		}



		private void UpdateTopicTitle(string title)

		{

			Node node = mTopicTree.SelectedNode;

			if (node != null) {

				// Only the node text is updated here; the title box binding has already stored the
				// title in the topic.
				node.Text = title;

			}

		}



        #endregion



        #region Event Handlers



        private void mAddButton_Click(object sender, EventArgs e)

		{

			AddTopicAsSibling();

		}



		private void mDeleteButton_Click(object sender, EventArgs e)

		{

			RemoveTopic();

		}



		private void mMoveUpButton_Click(object sender, EventArgs e)

		{

			MoveUp();

		}



		private void mMoveDownButton_Click(object sender, EventArgs e)

		{

			MoveDown();

		}



		private void mPromoteButton_Click(object sender, EventArgs e)

		{

			Promote();

		}



		private void mDemoteButton_Click(object sender, EventArgs e)

		{

			Demote();

		}



		private void mTopicTree_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)

		{

			BindTopic();

		}



		private void mNameBox_Leave(object sender, EventArgs e)

		{



			// Update the name
			string name = mNameBox.Text;

			// A refused name has already been rolled back by UpdateTopicName; the delayed call
			// only tells the user and returns focus to the box.
			if (!UpdateTopicName(name)) {

				// Shown once the focus change that raised Leave is over: under Mono, focus moved back
				// from inside Leave is lost track of, and the box leaves again.
				BeginInvoke((MethodInvoker)delegate {

					MessageBox.Show("Topic named " + name + " already exists. Please choose a different name.", "Invalid topic name.");

					mNameBox.Focus();

				});

			}

		}



		private void mTitleBox_TextChanged(object sender, EventArgs e)

		{

			// Without this guard, rebinding the box for a newly selected node would copy text into
			// the tree.
			if (!mBindInProgress) {

				UpdateTopicTitle(mTitleBox.Text);

			}

		}



		private void mAddChildTopic_Click(object sender, EventArgs e)

		{

			AddTopicAsChild();

		}



		private void mTopicTree_AfterNodeDrop(object sender, TreeDragDropEventArgs e)
        {

            // Update the parent node state based on whether there are children under it



            DocumentTopic dragged = e.Node.Tag as DocumentTopic;

            // The tree has already moved the node, so this handler only brings the name lists in
            // line with the node's new position.
            if (dragged != null) {



                if (e.OldParentNode != null) {



                    DocumentTopic oldParent = e.OldParentNode.Tag as DocumentTopic;

                    if (oldParent != null) {

                        // The dragged name is removed from its old parent's list before being
                        // inserted into the new one, so dropping a node back under the same parent
                        // does not leave a duplicate name.
                        oldParent.Subtopics.Remove(dragged.TopicName);

                        if (oldParent.Subtopics.Count == 0) {
                            e.OldParentNode.ImageKey = e.OldParentNode.ImageExpandedKey = "Topic";
                        }

                    }

                } else {

                    mSource.Contents.Remove(dragged.TopicName);

                }



                if (e.NewParentNode != null) {



                    DocumentTopic newParent = e.NewParentNode.Tag as DocumentTopic;

                    // The node's new index is used as the insert position, which keeps list
                    // position and node index equal.
                    newParent.Subtopics.Insert(e.Node.Index, dragged.TopicName);

					e.NewParentNode.ImageKey = "Closed";
					e.NewParentNode.ImageExpandedKey = "Open";

					e.Node.Name = dragged.TopicName;

				} else {

					mSource.Contents.Insert(e.Node.Index, dragged.TopicName);
					e.Node.Name = dragged.TopicName;

				}

				// The text is reset to the title and the Name to the topic name, so the node shows
				// the same values that CreateTopicNode would give it.
				e.Node.Text = dragged.Title;

            }

        }



        private void mInsertTopicMenuItem_Click(object sender, EventArgs e)

		{

			// The context menu's insert command adds a child of the selected node, while the
			// toolbar's add command adds a sibling.
			AddTopicAsChild();

		}



		private void mDeleteTopicMenuItem_Click(object sender, EventArgs e)

		{

			RemoveTopic();

        }



        #endregion



    }

}
