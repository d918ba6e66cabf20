/*
 * Keeps a fixed pool of 100 point markers loaded from a resource, handing out inactive ones from
 * the free list and taking them back when a marker's lifetime ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScorePoolScript : MonoBehaviour
{
	public static ScorePoolScript m_instance;
	Object m_scoreResource;

	List<PointMarkerScript> m_freeList=new List<PointMarkerScript>(100);
	List<PointMarkerScript> m_usedList=new List<PointMarkerScript>(100);

	void Awake()
	{
		m_instance=this;
		m_scoreResource=Resources.Load("PointMarker");
		for(int i=0;i<100;++i)
		{
			GameObject pointmarkerobj=(GameObject)Instantiate(m_scoreResource);
			pointmarkerobj.transform.parent=this.gameObject.transform;
			PointMarkerScript pointmarker=pointmarkerobj.GetComponent<PointMarkerScript>();
			m_freeList.Add(pointmarker);
			pointmarker.gameObject.SetActive(false);
		}
	}

	public void spawnPoint(Vector3 position)
	{
		// When all 100 markers are in use the spawn request is silently dropped.
		if(m_freeList.Count>0)
		{
			PointMarkerScript pointmarker=m_freeList[0];
			m_freeList.Remove(pointmarker);
			pointmarker.reset(position);
			pointmarker.gameObject.SetActive(true);
			m_usedList.Add(pointmarker);
		}
	}

	public void demote(PointMarkerScript point)
	{
		// Points not currently in use are ignored, so a repeated demote cannot add a marker to the
		// free list twice.
		if(m_usedList.Contains(point))
		{
			m_usedList.Remove(point);
			m_freeList.Add(point);
		}
	}
}
