using UnityEngine;
using System.Collections;

// A variation of UITable, works with a scroll view.
// The first child is used as the template;
// clones of it are added to the table.
[AddComponentMenu("NGUI/Interaction/UITableEX")]
public class UITableEX : MonoBehaviour, IEnumerable
{
	Transform itemPrototypeParent;
	public Transform ItemPrototypeParent
	{
		get
		{
			// Clones go under the prototype's own parent until MoveItemPrototype records a
			// different one.
			if (itemPrototypeParent == null)
				return itemPrototype.parent;
			return itemPrototypeParent;
		}
	}
	UIGrid m_repos;
	public UIGrid repos
	{
		get
		{
			if( m_repos == null)
			{
				Component[] coms = this.gameObject.GetComponents<Component>();
				foreach( Component com in coms )
				{
					// Matches the exact type, so a subclass of UIGrid is ignored. If several
					// match, the last one wins.
					if( com != this && com.GetType() == typeof(UIGrid))
					{
						m_repos = com as UIGrid;
					}
				}
			}
			// Reading repos adds a UIGrid when none exists, so even the sorted and hideInactive
			// getters can add a component.
			if( m_repos == null )
				m_repos = this.gameObject.AddComponent<UIGrid>();
			return m_repos;
		}
	}
	
	public Transform m_itemPrototype;
	public Transform itemPrototype
	{
		get
		{
			// Child 0 is taken as the prototype on first access. It is deactivated on every
			// access, so it never shows as a row.
			if( m_itemPrototype == null && this.transform.childCount != 0 )
				m_itemPrototype = this.transform.GetChild(0);
			if( m_itemPrototype != null )
				m_itemPrototype.gameObject.SetActive( false );
			return m_itemPrototype;
		}
	}
	
	public bool needResition = true;

	public bool repositionNow
	{
		set
		{
			// With needResition off, requests go to the UIWrapContent found in Awake. If there is
			// none, they are dropped.
			if(needResition)
				repos.repositionNow = value;
			else if( wrapContent != null )
				wrapContent.repositionNow = value;
			
		}
	}

	public bool sorted
	{
		get { return repos.sorted; }
		set { repos.sorted = value; }
	}
	
	public bool hideInactive
	{
		get { return repos.hideInactive; }
		set { repos.hideInactive = value; }
	}

	// Immediate reposition
	public void Reposition ()
	{
		if(needResition)
			repos.Reposition ();
		else if( wrapContent != null )
			wrapContent.SortBasedOnScrollMovement();
	}
	
	UIWrapContent wrapContent;

	void Awake ()
	{
		if (itemPrototype == null)
			Debug.LogError("You must have ONE item at least as an prototype.");

		if(!needResition)
			wrapContent = this.gameObject.GetComponent<UIWrapContent>();
	}

	// Iterate through the children, skipping inactive ones when hideInactive is set
	public IEnumerator GetEnumerator ()
	{
		for (int i = 0; i < this.transform.childCount; i++)
		{
			Transform childTransform = transform.GetChild(i);

			// The inactive prototype is yielded like a row unless hideInactive is set.
			if (repos.hideInactive && !childTransform.gameObject.activeInHierarchy)
			{
				continue;
			}
			
			yield return childTransform;
		}
	}

	// Duplicate the prototype.
	public Transform DuplicatePrototype()
	{
		if (itemPrototype == null)
			return null;

		Transform newChild = Object.Instantiate(itemPrototype) as Transform;
		// The clone copies the prototype's inactive state, so it must be switched on here.
		newChild.gameObject.SetActive( true );
		newChild.gameObject.name = itemPrototype.name;
		// The local position, rotation and scale are set after parenting, so they stay relative to
		// the new parent.
		newChild.parent = ItemPrototypeParent;
		newChild.localPosition = itemPrototype.localPosition;
		newChild.localRotation = itemPrototype.localRotation;
		newChild.localScale = itemPrototype.localScale;
		return newChild;
	}
	
	// Add a duplicate of the prototype and reposition (the item is not used).
	public Transform Add()
	{
		return Add(null);
	}

	// Add a duplicate of the prototype and optionally reposition.
	public Transform Add(object item, bool reposition = true, bool playAnim = false)
	{
		Transform newChild = DuplicatePrototype();
		if( reposition && newChild != null )
		{
			if(needResition)
			{
				if( repos.enablePlayAnimation && playAnim)
					repos.RepositionAnim (newChild);
				else
					repositionNow = true;
			}
			else
				repositionNow = true;
		}
		return newChild;
	}
	
	// Add several duplicates of the prototype, then reposition once.
	public Transform[] AddRange(int count, object item, bool playAnim = false )
	{
		// A negative count throws. A count of zero still requests a reposition.
		Transform[] items = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			Transform newChild = DuplicatePrototype();
			// Returns null without a prototype. Any clones made before that point stay in the
			// table.
			if (newChild == null)
				return null;
			items[i] = newChild;
		}
		
		if(needResition)
		{
			if( repos.enablePlayAnimation && playAnim)
				repos.RepositionAnim (null);
			else
				repositionNow = true;
		}
		else
			repositionNow = true;
		
		return items;
	}

	public void Remove(Transform item)
	{
		if (item != null)
		{
			Object.Destroy(item.gameObject);
			repositionNow = true;
		}
	}
	
	public void MoveItemPrototype( Transform parent )
	{
		// Saves the current parent first, so clones keep going where rows lived. A second call
		// keeps the parent saved by the first.
		if (itemPrototypeParent == null)
			itemPrototypeParent = itemPrototype.parent;
		itemPrototype.parent = parent;
	}
}
