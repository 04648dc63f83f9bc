/*
 * Moves an object to a target with a NavMeshAgent, and destroys the object once it arrives.
 */
using UnityEngine;

[RequireComponent (typeof(NavMeshAgent))]
public class MapAIControl : MonoBehaviour
{
    private bool m_start;

    private NavMeshAgent m_agent;

    internal void Awake()
    {
		m_agent = GetComponent<NavMeshAgent>();
    }

    internal void Start()
    {
    }

    public Vector3 Target
    {
        get
        {
			return m_agent.destination;
        }
        set
        {
			// Setting the target enables the agent and arms the arrival check.
			m_agent.enabled = true;
			m_agent.destination = value;
            m_start = true;
        }
    }

    public float Speed
    {
        get
        {
			return m_agent.speed;
        }
        set
        {
			m_agent.speed = value;
        }
    }

    internal void Update ()
    {
		// Destroys only after a target has been set and the path is fully computed and complete,
		// with no distance left.
		if ((m_start) && (m_agent.enabled) && (!m_agent.pathPending) &&(m_agent.pathStatus == NavMeshPathStatus.PathComplete)&&(m_agent.remainingDistance <= 0)) {
			Destroy (gameObject);
		}
    }
}
