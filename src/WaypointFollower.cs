using System;
using System.Collections.Generic;
using UnityEngine;

public class WaypointFollower
{
	// the main variables -
	private const float INCREASED_SPEED_TRIPPED = 1.5f;
	private Queue<Vector3> m_waypoints;
	private List<Vector3> m_waypoints_debug;
	private Transform m_target;
	private Vector3 m_target_position;
	private Vector3 m_direction;
	// splited variables for more control
	private float m_speed;
	private float m_velocity;
	// fell asleep when the animal finish the hole route -
	private bool m_sleeping;

	public WaypointFollower(Transform target) : this()
	{
		m_target = target;
		m_target_position = target.position;
		m_direction = m_target_position.normalized;
	}

	public WaypointFollower()
	{
		m_waypoints = new Queue<Vector3>();
		m_waypoints_debug = new List<Vector3>();
		m_speed = 100;
		m_velocity = 100;
		m_sleeping = false;
	}

	/**
	 * Adds a point to be follow for the enemy. Also wakes up from sleep.
	 */
	public void AddPoint(Vector3 point)
	{
		m_waypoints.Enqueue(point);
		m_waypoints_debug.Add(point);
		m_sleeping = false;
	}

	public void SetSpeed(float speed)
	{
		m_speed = speed;
	}

	public void SetTarget(Transform target)
	{
		m_target = target;
		m_target_position = target.position;
		m_direction = m_target_position.normalized;
	}

	public bool IsSleeping()
	{
		return m_sleeping;
	}

	/**
	 * Call update routine in order to make stuff work
	 */
	public void Update()
	{
		if (m_sleeping)
		{
			return;
		}

		if ( TolerantComparison.Equals( m_target.position, m_target_position) ) {
			if (m_waypoints.Count > 0)
			{
				m_target_position = m_waypoints.Dequeue();
				m_target.LookAt( m_target_position );
				// makes the direction normalized to an unit
				m_direction = (m_target_position - m_target.position).normalized;
				m_velocity = m_speed;
			}
			else
			{
				m_sleeping = true;
			}
		}

		m_target.Translate(Vector3.forward * m_velocity * Time.deltaTime * Time.timeScale);
		if(m_target.position.z > m_target_position.z){
			m_target_position = m_target.position;
		}
	}
}
