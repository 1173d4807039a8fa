/*
 * Moves a unit across the map toward a stored position or a followed Transform, heading straight
 * there or, when a linecast at height 15 is blocked, through waypoints taken from the game's path
 * list. Update scales speed by the unit's count and, for off-camera units, moves only once every
 * timer_max seconds, using that whole interval as the step. Go sets the goal and uses the
 * animator, so CreateBody must run first. Each step snaps the unit to the ground, and reaching a
 * target stops the unit and calls HitUnit on it.
 */
using UnityEngine;

public class sc_global_move : MonoBehaviour {
	public bool move;
	public float speed = 10;
	public bool out_camera;
	public float timer;
	public float timer_max;
	public float timer_temp;
	public float delta_time;
	public Transform target;
	public Vector3 target_position;
	private Vector3 point_position;
	private bool have_point;
	private int old_point;
	private Animator animator;
	private Transform body;
	private Transform game_ob;
	private ClassPathPoint point;
	private sc_global_unit script_unit;
	private sc_global_unit script_target;
	private sc_global_game script_game;
	private float local_speed;
	void Start(){
		game_ob = GameObject.Find("GlobalGame").transform;
		script_game = game_ob.GetComponent<sc_global_game>();
		script_unit = GetComponent<sc_global_unit>();
		if(out_camera){
			timer_temp = timer_max;
		}
		else{
			timer_temp = 0;
		}
		Move(Time.deltaTime);
		
	}
	void Update(){
		if(!script_game.pause){
			// Larger units move slower: with speed 10 and unit_count 200 the result is 10 / (1 +
			// 1) = 5.
			local_speed = speed / (1 + (script_unit.unit_count/200f));
			if(move){
				timer += Time.deltaTime;
				if(timer >= timer_temp){
					timer = 0;
					// Off-camera units move in one coarse step of timer_max, which covers the
					// frames they skipped.
					if(out_camera){
						delta_time = timer_max;
					}else{
						delta_time = Time.deltaTime;
					}
					Move(delta_time);
				}
			}
		}
	}
	void Move(float _delta_time){
		RaycastHit _hit;
		Vector3 _go_position = target_position;
		if(have_point){
			_go_position = point_position;
		}else if(target != null){
			_go_position = target.position;
			target_position = target.position;
		}
		// Only the yaw is taken from the look rotation; pitch and roll stay as they were.
		Vector3 _angle = Quaternion.LookRotation(_go_position - transform.position).eulerAngles;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,_angle.y,transform.eulerAngles.z);
		transform.position += transform.TransformDirection(Vector3.forward * local_speed * _delta_time);
		float _distance = Vector3.Distance(_go_position, transform.position);
		int _unit_count = 0;
		if(target != null){
			_unit_count = script_target.scale;
		}
		// The arrival radius is the target's scale plus one step of travel, so the unit cannot
		// pass the goal between steps; for example, scale 3, speed 5 and delta 0.1 give a radius
		// of 3.5.
		if(_distance < _unit_count + local_speed * _delta_time){
			if(have_point){
				// At a waypoint, CanGo checks the direct line again and either clears have_point
				// or picks the next point.
				CanGo();
			}else if(target != null){
				Stop();
				Vector3 _position = target_position;
				// Places the unit scale units back from the target along its facing, just outside
				// the target.
				_position += transform.TransformDirection(Vector3.back * _unit_count);
				transform.position = _position;
				script_unit.HitUnit(target);
			}else{
				transform.position = _go_position;
				Stop();
			}
		}
		// Casts 1000 units down from 500 above to put the unit on the ground; if nothing is hit,
		// its height is kept.
		if(Physics.Raycast(transform.position + new Vector3(0,500,0), Vector3.down, out _hit, 1000)){
			transform.position = new Vector3(transform.position.x, _hit.point.y, transform.position.z);
		}
	}
	public void Go(Vector3 _position, Transform _target){
		move = true;
		target = _target;
		target_position = _position;
		if(_target != null){
			target_position = _target.position;
			script_target = _target.GetComponent<sc_global_unit>();
		}
		animator.SetBool("run", true);
		CanGo();
	}
	public void Stop(){
		move = false;
		animator.SetBool("run", false);
	}
	Vector3 PositionNormal(Vector3 _position){
		RaycastHit _hit;
		if(Physics.Raycast(_position + new Vector3(0,500,0), Vector3.down, out _hit, 1000)){
			_position = _hit.point;
		}
		return _position;
	}
	void FindNearPoint(Vector3 _position){
		bool _find = false;
		float _distance;
		// Only path points closer than 50 count; if none is found, point and have_point keep their
		// old values.
		float _need_distance = 50;
		ClassPathPoint _point = null;
		foreach(ClassPathPoint _target_point in script_game.path){
			_distance = Vector3.Distance(_position, _target_point._position);
			if(_distance < _need_distance){
				_need_distance = _distance;
				_point = _target_point;
				_find = true;
			}
		}
		if(_find){
			point = _point;
			// The random offset inside the point's radius spreads units so they don't stack on one
			// spot.
			point_position = point._position + new Vector3(Random.Range(-point.radius, point.radius),0,Random.Range(-point.radius, point.radius));
			point_position = PositionNormal(point_position);
			have_point = true;
		}
	}
	void NextPoint(){
		int _number = 0;
		bool _find = false;
		float _target_angle;
		float _need_angle = 360;
		int _target = 0;
		foreach(int _index in point.near_point){
			// Picks the neighbour whose direction from the current point is closest in angle to
			// the goal; if near_point is empty, _number stays 0 and path[0] is used.
			_target_angle = Vector3.Angle(script_game.path[_index]._position - point._position, (target_position) - point._position);
			if(_target_angle < _need_angle){
				_need_angle = _target_angle;
				_target = _index;
				_find = true;
			}
		}
		if(_find){
			_number = _target;
		}
		old_point = point.index;
		point = script_game.path[_number];
		point_position = point._position + new Vector3(Random.Range(-point.radius, point.radius),0,Random.Range(-point.radius, point.radius));
		point_position = PositionNormal(point_position);
	}
	void CanGo(){
		RaycastHit _hit;
		bool _temp_hit = false;
		// The linecast runs at a fixed height of 15, so it ignores terrain below that height. It
		// counts as blocked only when the hit is more than 1 unit short of the goal.
		_temp_hit = Physics.Linecast(new Vector3(transform.position.x,15,transform.position.z), new Vector3(target_position.x,15,target_position.z), out _hit);
		if(_temp_hit){
			if(_hit.distance < Vector3.Distance(transform.position, target_position) - 1){
				GameObject _ob = new GameObject();
				_ob.transform.position = _hit.point;
				_ob.AddComponent(typeof(sc_test_point));
				FindNearPoint(_hit.point);
				if(point != null){
					NextPoint();
				}
				Debug.Log("cango");
			}else{
				have_point = false;
			}
		}else{
			have_point = false;
		}
	}

	public void CreateBody(Transform _body){
		body = Instantiate(_body) as Transform;
		body.parent = transform;
		body.localPosition = Vector3.zero;
		body.localEulerAngles = Vector3.zero;
		animator = body.GetComponent<Animator>();
	}
	public void Hide(bool _hide, Transform _target){
		if(_target != null){
			sc_global_unit _script = _target.GetComponent<sc_global_unit>();
			if(_hide){
				// While hidden, this unit is kept in the target's friend list, and it is removed
				// again when shown.
				_script.friend.Add(transform);
			}else{
				_script.friend.Remove(transform);
			}
		}
		body.gameObject.SetActive(!_hide);
		script_unit.enabled = !_hide;
		script_unit.hide = _hide;
	}
}
