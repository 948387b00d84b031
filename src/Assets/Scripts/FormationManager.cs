/*
 * Maps football formations to player roles and turns those roles into target coordinates for each
 * phase of play. FormationToString and StringToFormation convert between formation values and
 * labels, and ChangeFormation steps through them in a fixed order. GetPosition and GetSide turn a
 * formation and player slot 0 to 9 into a Position and Side pair. That pair feeds GetWantedPos,
 * GetThrowinPos, GetKickoffPos, GetGoalkickPos and GetButtonPos, which look up a base y from the
 * Position and a base x from the Side, then jitter, shift or mirror the point by team and home
 * side. The class keeps no state, so calls can come in any order.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but defines no Unity message methods, so nothing runs on its own;
/// every result is produced when other code calls one of the public methods.
/// </summary>
public class FormationManager : MonoBehaviour {
	
	/// <summary>
	/// Empty body: the class declares no fields, so each method works only from its arguments and,
	/// in the coordinate methods, UnityEngine.Random.
	/// </summary>
	public FormationManager() {
		
	}
	
	
	
	/// <summary>
	/// Returns a display label for each of the 25 formations handled here; for example, _4231A
	/// gives "4-2-3-1 Asymmetric". The checks are independent ifs, so a value not listed leaves the
	/// result as string.Empty. StringToFormation accepts exactly these labels, so any label changed
	/// here must be changed there too.
	/// </summary>
	public string FormationToString(Formations f) {
		string s = string.Empty;
		
		if(f == Formations._3232) {
			s = "3-2-3-2";
		}
		if(f == Formations._3322) {
			s = "3-3-2-2";
		}
		if(f == Formations._343) {
			s = "3-4-3";
		}
		if(f == Formations._343D) {
			s = "3-4-3 Diamond";
		}
		if(f == Formations._352) {
			s = "3-5-2";
		}
		if(f == Formations._361) {
			s = "3-6-1";
		}
		if(f == Formations._41212) {
			s = "4-1-2-1-2";
		}
		if(f == Formations._4132) {
			s = "4-1-3-2";
		}
		if(f == Formations._4141) {
			s = "4-1-4-1";
		}
		if(f == Formations._4222) {
			s = "4-2-2-2";
		}
		if(f == Formations._4231) {
			s = "4-2-3-1";
		}
		if(f == Formations._4231A) {
			s = "4-2-3-1 Asymmetric";
		}
		if(f == Formations._4231D) {
			s = "4-2-3-1 Deep";
		}
		if(f == Formations._4312) {
			s = "4-3-1-2";
		}
		if(f == Formations._4321) {
			s = "4-3-2-1";
		}
		if(f == Formations._433) {
			s = "4-3-3";
		}
		if(f == Formations._4411) {
			s = "4-4-1-1";
		}
		if(f == Formations._442) {
			s = "4-4-2";
		}
		if(f == Formations._442D) {
			s = "4-4-2 Diamond";
		}
		if(f == Formations._451) {
			s = "4-5-1";
		}
		if(f == Formations._460) {
			s = "4-6-0";
		}
		if(f == Formations._532) {
			s = "5-3-2";
		}
		if(f == Formations._541) {
			s = "5-4-1";
		}
		if(f == Formations._41311) {
			s = "4-1-3-1-1";
		}
		if(f == Formations._41221) {
			s = "4-1-2-2-1";
		}
		
		return s;
	}
	
	/// <summary>
	/// Reverses FormationToString by comparing s with each label using exact, case-sensitive string
	/// equality. A string that matches none of them falls through to the _3232 default instead of
	/// failing. This includes null, an empty string or "4-4-2 " with a trailing space, so a bad
	/// label silently becomes 3-2-3-2.
	/// </summary>
	public Formations StringToFormation(string s) {
		Formations f = Formations._3232;
		
		if(s == "3-2-3-2") {
			f = Formations._3232;
		}
		if(s == "3-3-2-2") {
			f = Formations._3322;
		}
		if(s == "3-4-3") {
			f = Formations._343;
		}
		if(s == "3-4-3 Diamond") {
			f = Formations._343D;
		}
		if(s == "3-5-2") {
			f = Formations._352;
		}
		if(s == "3-6-1") {
			f = Formations._361;
		}
		if(s == "4-1-2-1-2") {
			f = Formations._41212;
		}
		if(s == "4-1-3-2") {
			f = Formations._4132;
		}
		if(s == "4-1-4-1") {
			f = Formations._4141;
		}
		if(s == "4-2-2-2") {
			f = Formations._4222;
		}
		if(s == "4-2-3-1") {
			f = Formations._4231;
		}
		if(s == "4-2-3-1 Asymmetric") {
			f = Formations._4231A;
		}
		if(s == "4-2-3-1 Deep") {
			f = Formations._4231D;
		}
		if(s == "4-3-1-2") {
			f = Formations._4312;
		}
		if(s == "4-3-2-1") {
			f = Formations._4321;
		}
		if(s == "4-3-3") {
			f = Formations._433;
		}
		if(s == "4-4-1-1") {
			f = Formations._4411;
		}
		if(s == "4-4-2") {
			f = Formations._442;
		}
		if(s == "4-4-2 Diamond") {
			f = Formations._442D;
		}
		if(s == "4-5-1") {
			f = Formations._451;
		}
		if(s == "4-6-0") {
			f = Formations._460;
		}
		if(s == "5-3-2") {
			f = Formations._532;
		}
		if(s == "5-4-1") {
			f = Formations._541;
		}
		if(s == "4-1-3-1-1") {
			f = Formations._41311;
		}
		if(s == "4-1-2-2-1") {
			f = Formations._41221;
		}
		
		return f;
	}

	/// <summary>
	/// Gives the Position role of player slot id (0 to 9) in formation f. In every block here, the
	/// slots run from the deepest role at id 0 to the most advanced at id 9. The same id indexes
	/// GetSide, so one id yields one player's Position and Side pair. An id outside 0 to 9, or a
	/// formation with no block, keeps the SW default, and the coordinate methods then place that
	/// slot as SW.
	/// </summary>
	public Position GetPosition(Formations f, int id) {
		Position p = Position.SW;
		
		// Only _3232 and _3322 use an SW slot at id 0; every other formation starts with D at id
		// 0.
		if(f == Formations._3232) {
			if(id == 0) {
				p = Position.SW;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.DM;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._3322) {
			if(id == 0) {
				p = Position.SW;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.DM;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.DM;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._343) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.M;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.F;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._343D) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.DM;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.AM;
			}
			if(id == 7) {
				p = Position.F;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._352) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.M;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._361) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.DM;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.DM;
			}
			if(id == 6) {
				p = Position.DM;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._41212) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4132) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4141) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.M;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4222) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.DM;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4231) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.AM;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4231A) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4231D) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.DM;
			}
			if(id == 6) {
				p = Position.AM;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4312) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4321) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._433) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.F;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._4411) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._442) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.M;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._442D) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._451) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		// _460 has no F slot, since ids 6 to 9 are all AM, so GetKickoffPos never applies its
		// forward rules to this formation. Its pID 8 and 9 override still moves those two AM
		// players next to the origin for the kicking team.
		if(f == Formations._460) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.DM;
			}
			if(id == 6) {
				p = Position.AM;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.AM;
			}
		}
		if(f == Formations._532) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.D;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.F;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._541) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.D;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {
				p = Position.M;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._41311) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.M;
			}
			if(id == 8) {				
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		if(f == Formations._41221) {
			if(id == 0) {
				p = Position.D;
			}
			if(id == 1) {
				p = Position.D;
			}
			if(id == 2) {
				p = Position.D;
			}
			if(id == 3) {
				p = Position.D;
			}
			if(id == 4) {
				p = Position.DM;
			}
			if(id == 5) {
				p = Position.M;
			}
			if(id == 6) {
				p = Position.M;
			}
			if(id == 7) {
				p = Position.AM;
			}
			if(id == 8) {
				p = Position.AM;
			}
			if(id == 9) {
				p = Position.F;
			}
		}
		
		return p;
	}
	
	/// <summary>
	/// Gives the Side for slot id in formation f, paired with GetPosition for the same id. Lines of
	/// the same role spread in different ways: _433 puts its three M at LC3, C and RC3, while _3322
	/// spreads its three DM as L, C and R. An unmatched formation or id keeps the C default.
	/// </summary>
	public Side GetSide(Formations f, int id) {
		Side s = Side.C;
		
		if(f == Formations._3232) {
			if(id == 0) {
				s = Side.C;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.L;
			}
			if(id == 4) {
				s = Side.R;
			}
			if(id == 5) {
				s = Side.LC2;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.C;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._3322) {
			if(id == 0) {
				s = Side.C;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.L;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.R;
			}
			if(id == 6) {
				s = Side.LC2;
			}
			if(id == 7) {
				s = Side.RC2;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._343) {
			if(id == 0) {
				s = Side.LC3;
			}
			if(id == 1) {
				s = Side.C;
			}
			if(id == 2) {
				s = Side.RC3;
			}
			if(id == 3) {
				s = Side.L;
			}
			if(id == 4) {
				s = Side.LC2;
			}
			if(id == 5) {
				s = Side.RC2;
			}
			if(id == 6) {
				s = Side.R;
			}
			if(id == 7) {
				s = Side.LC3;
			}
			if(id == 8) {
				s = Side.C;
			}
			if(id == 9) {
				s = Side.RC3;
			}
		}
		if(f == Formations._343D) {
			if(id == 0) {
				s = Side.LC3;
			}
			if(id == 1) {
				s = Side.C;
			}
			if(id == 2) {
				s = Side.RC3;
			}
			if(id == 3) {
				s = Side.C;
			}
			if(id == 4) {
				s = Side.L;
			}
			if(id == 5) {
				s = Side.R;
			}
			if(id == 6) {
				s = Side.C;
			}
			if(id == 7) {
				s = Side.LC3;
			}
			if(id == 8) {
				s = Side.C;
			}
			if(id == 9) {
				s = Side.RC3;
			}
		}
		if(f == Formations._352) {
			if(id == 0) {
				s = Side.LC3;
			}
			if(id == 1) {
				s = Side.C;
			}
			if(id == 2) {
				s = Side.RC3;
			}
			if(id == 3) {
				s = Side.L;
			}
			if(id == 4) {
				s = Side.LC3;
			}
			if(id == 5) {
				s = Side.C;
			}
			if(id == 6) {
				s = Side.RC3;
			}
			if(id == 7) {
				s = Side.R;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._361) {
			if(id == 0) {
				s = Side.LC3;
			}
			if(id == 1) {
				s = Side.C;
			}
			if(id == 2) {
				s = Side.RC3;
			}
			if(id == 3) {
				s = Side.L;
			}
			if(id == 4) {
				s = Side.LC2;
			}
			if(id == 5) {
				s = Side.RC2;
			}
			if(id == 6) {
				s = Side.R;
			}
			if(id == 7) {
				s = Side.LC2;
			}
			if(id == 8) {
				s = Side.RC2;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._41212) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.LC2;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.C;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._4132) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.LC3;
			}
			if(id == 6) {
				s = Side.C;
			}
			if(id == 7) {
				s = Side.RC3;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._4141) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.L;
			}
			if(id == 6) {
				s = Side.LC2;
			}
			if(id == 7) {
				s = Side.RC2;
			}
			if(id == 8) {
				s = Side.R;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._4222) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.LC2;
			}
			if(id == 5) {
				s = Side.RC2;
			}
			if(id == 6) {
				s = Side.LC2;
			}
			if(id == 7) {
				s = Side.RC2;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._4231) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.LC2;
			}
			if(id == 5) {
				s = Side.RC2;
			}
			if(id == 6) {
				s = Side.LC3;
			}
			if(id == 7) {
				s = Side.C;
			}
			if(id == 8) {
				s = Side.RC3;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		// The two M (ids 5 and 6) sit at L and RC2 and the two AM (ids 7 and 8) at LC2 and R, so
		// each pair leans to one side instead of mirroring as in _4231.
		if(f == Formations._4231A) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.L;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.LC2;
			}
			if(id == 8) {
				s = Side.R;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._4231D) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.LC2;
			}
			if(id == 5) {
				s = Side.RC2;
			}
			if(id == 6) {
				s = Side.L;
			}
			if(id == 7) {
				s = Side.C;
			}
			if(id == 8) {
				s = Side.R;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._4312) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.LC3;
			}
			if(id == 5) {
				s = Side.C;
			}
			if(id == 6) {
				s = Side.RC3;
			}
			if(id == 7) {
				s = Side.C;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._4321) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.L;
			}
			if(id == 5) {
				s = Side.C;
			}
			if(id == 6) {
				s = Side.R;
			}
			if(id == 7) {
				s = Side.LC2;
			}
			if(id == 8) {
				s = Side.RC2;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._433) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.LC3;
			}
			if(id == 5) {
				s = Side.C;
			}
			if(id == 6) {
				s = Side.RC3;
			}
			if(id == 7) {
				s = Side.LC3;
			}
			if(id == 8) {
				s = Side.C;
			}
			if(id == 9) {
				s = Side.RC3;
			}
		}
		if(f == Formations._4411) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.L;
			}
			if(id == 5) {
				s = Side.LC2;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.R;
			}
			if(id == 8) {
				s = Side.C;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._442) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.L;
			}
			if(id == 5) {
				s = Side.LC2;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.R;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._442D) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.L;
			}
			if(id == 6) {
				s = Side.R;
			}
			if(id == 7) {
				s = Side.C;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._451) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.LC2;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.L;
			}
			if(id == 8) {
				s = Side.R;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._460) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.LC2;
			}
			if(id == 5) {
				s = Side.RC2;
			}
			if(id == 6) {
				s = Side.L;
			}
			if(id == 7) {
				s = Side.LC2;
			}
			if(id == 8) {
				s = Side.RC2;
			}
			if(id == 9) {
				s = Side.R;
			}
		}
		if(f == Formations._532) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC3;
			}
			if(id == 2) {
				s = Side.C;
			}
			if(id == 3) {
				s = Side.RC3;
			}
			if(id == 4) {
				s = Side.R;
			}
			if(id == 5) {
				s = Side.LC3;
			}
			if(id == 6) {
				s = Side.C;
			}
			if(id == 7) {
				s = Side.RC3;
			}
			if(id == 8) {
				s = Side.LC2;
			}
			if(id == 9) {
				s = Side.RC2;
			}
		}
		if(f == Formations._541) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC3;
			}
			if(id == 2) {
				s = Side.C;
			}
			if(id == 3) {
				s = Side.RC3;
			}
			if(id == 4) {
				s = Side.R;
			}
			if(id == 5) {
				s = Side.L;
			}
			if(id == 6) {
				s = Side.LC2;
			}
			if(id == 7) {
				s = Side.RC2;
			}
			if(id == 8) {
				s = Side.R;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		// Ids 6, 8 and 9 (M, AM and F) all sit at C, so these three differ only in y once turned
		// into coordinates.
		if(f == Formations._41311) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.LC3;
			}
			if(id == 6) {
				s = Side.C;
			}
			if(id == 7) {
				s = Side.RC3;
			}
			if(id == 8) {
				s = Side.C;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		if(f == Formations._41221) {
			if(id == 0) {
				s = Side.L;
			}
			if(id == 1) {
				s = Side.LC2;
			}
			if(id == 2) {
				s = Side.RC2;
			}
			if(id == 3) {
				s = Side.R;
			}
			if(id == 4) {
				s = Side.C;
			}
			if(id == 5) {
				s = Side.LC2;
			}
			if(id == 6) {
				s = Side.RC2;
			}
			if(id == 7) {
				s = Side.LC2;
			}
			if(id == 8) {
				s = Side.RC2;
			}
			if(id == 9) {
				s = Side.C;
			}
		}
		
		return s;
	}
	
	/// <summary>
	/// Computes where a player should stand in open play. The base y comes from Position, with
	/// deeper roles at larger y, and the base x from Side, with left roles positive, both in the
	/// frame of team 0 at homeSide 1. Example with p=D, s=L, tID=0, homeSide=1, teamControlling=0,
	/// targetPos=(2,4) and zero jitter: y=2.1-1=1.1 and x=3.0, no mirror, then x=3.0+0.6=3.6 and
	/// y=1.1+2.0=3.1.
	/// </summary>
	public Vector2 GetWantedPos(Position p, Side s, int tID, int homeSide, Vector2 targetPos, int teamControlling) {
		float x = 0.0f;
		float y = 0.0f;
		bool inv=false;
		
		// A Position outside these six leaves y at 0, the same as M.
		if(p == Position.SW) {
			y=3.0f;
		}
		if(p == Position.D) {
			y=2.1f;
		}
		if(p == Position.DM) {
			y=1.0f;
		}
		if(p == Position.M) {
			y=0.0f;
		}
		if(p == Position.AM) {
			y=-1.0f;
		}
		if(p == Position.F) {
			y=-1.9f;
		}
		
		// LC3 at 1.5 lies wider than LC2 at 1.0, and any Side outside these seven leaves x at 0,
		// like C.
		if(s==Side.L) {
			x=3.0f;
		}
		if(s==Side.LC2) {
			x=1.0f;
		}
		if(s==Side.LC3) {
			x=1.5f;
		}
		if(s==Side.C) {
			x=0.0f;
		}
		if(s==Side.RC3) {
			x=-1.5f;
		}
		if(s==Side.RC2) {
			x=-1.0f;
		}
		if(s==Side.R) {
			x=-3.0f;
		}
		
		// A negative teamControlling skips this shift. Otherwise the player moves one unit toward
		// smaller y when its own team is the one in control, and one unit toward larger y when it
		// is not. The mirror comes later, so for an inverted team the same shift points the other
		// way in world space.
		if(teamControlling > -1) {
			if(teamControlling == tID) {
				y--;
			} else {
				y++;
			}
		}
		
		// Adds up to half a unit of jitter on each axis, drawn fresh on every call, so repeated
		// calls for the same player give different targets.
		x+=Random.Range(-0.5f, 0.5f);
		y+=Random.Range(-0.5f, 0.5f);
		
		// Team 0 at homeSide 1 and team 1 at homeSide 2 keep the base frame, and the other two
		// pairs are mirrored. A homeSide other than 1 or 2 matches none of these lines and leaves
		// inv false.
		if(tID == 0 && homeSide == 1) { inv=false; }
		if(tID == 1 && homeSide == 1) { inv=true; }
		if(tID == 0 && homeSide == 2) { inv=true; }
		if(tID == 1 && homeSide == 2) { inv=false; }
		
		// Negating both axes is a half-turn about the origin rather than a flip of y alone, so the
		// x from Side is reversed as well.
		if(inv) {
			x = 0-x;
			y = 0-y;
		}
		
		// targetPos is added after mirroring, weighted 30% on x and 50% on y, so it shifts both
		// teams the same way in world space.
		x += targetPos.x*0.3f;
		y += targetPos.y*0.5f;
		
		// Clamps the result into the box ±5.38 by ±7.18; values already inside pass unchanged.
		if(x>5.38f) { x=5.38f; }
		if(x<-5.38f) { x=-5.38f; }
		if(y>7.18f) { y=7.18f; }
		if(y<-7.18f) { y=-7.18f; }
		
		return new Vector2(x, y);
	}
	
	/// <summary>
	/// Computes positions around a throw-in at targetPos. Unlike GetWantedPos, it builds y directly
	/// from targetPos.y, picking one of three bands, and it has no mirror step; each band tests the
	/// team and home side itself. x depends only on the sign of targetPos.x, so the ball's actual x
	/// never moves the players.
	/// </summary>
	public Vector2 GetThrowinPos(Position p, Side s, int tID, int homeSide, Vector2 targetPos) {
		float x = 0.0f;
		float y = 0.0f;
		
		// Band for targetPos.y in [4.32, 7.2). Team 0 at homeSide 1 or team 1 at homeSide 2 stacks
		// roles close to the ball, from SW at +0.5 to F at -2.0. The other team spreads further,
		// from F level with the ball to SW 4.0 below it. If targetPos.y is 7.2 or more, or below
		// -7.2, no band matches and y stays 0 before jitter.
		if(targetPos.y<7.2f && targetPos.y>=4.32f) {
			if((tID == 0 && homeSide == 1) || (tID == 1 && homeSide == 2)) {
				if(p == Position.SW) {
					y=targetPos.y+0.5f;
				}
				if(p == Position.D) {
					y=targetPos.y;
				}
				if(p == Position.DM) {
					y=targetPos.y-0.5f;
				}
				if(p == Position.M) {
					y=targetPos.y-1.0f;
				}
				if(p == Position.AM) {
					y=targetPos.y-1.5f;
				}
				if(p == Position.F) {
					y=targetPos.y-2.0f;
				}
			} else {				
				if(p == Position.F) {
					y=targetPos.y;
				}
				if(p == Position.AM) {
					y=targetPos.y-0.5f;
				}
				if(p == Position.M) {
					y=targetPos.y-1.0f;
				}
				if(p == Position.DM) {
					y=targetPos.y-2.0f;
				}
				if(p == Position.D) {
					y=targetPos.y-3.0f;
				}
				if(p == Position.SW) {
					y=targetPos.y-4.0f;
				}
			}
		}
		// Middle band [-4.32, 4.32): M stands level with the ball and the other roles are offset
		// by up to 2.0, in opposite directions for the two branches. For example, D goes to
		// targetPos.y+1.5 in the first branch and targetPos.y-1.5 in the other.
		if(targetPos.y<4.32f && targetPos.y>=-4.32f) {
			if((tID == 0 && homeSide == 1) || (tID == 1 && homeSide == 2)) {
				if(p == Position.SW) {
					y=targetPos.y+2.0f;
				}
				if(p == Position.D) {
					y=targetPos.y+1.5f;
				}
				if(p == Position.DM) {
					y=targetPos.y+0.5f;
				}
				if(p == Position.M) {
					y=targetPos.y;
				}
				if(p == Position.AM) {
					y=targetPos.y-0.5f;
				}
				if(p == Position.F) {
					y=targetPos.y-1.0f;
				}
			} else {				
				if(p == Position.F) {
					y=targetPos.y+1.0f;
				}
				if(p == Position.AM) {
					y=targetPos.y+0.5f;
				}
				if(p == Position.M) {
					y=targetPos.y;
				}
				if(p == Position.DM) {
					y=targetPos.y-0.5f;
				}
				if(p == Position.D) {
					y=targetPos.y-1.5f;
				}
				if(p == Position.SW) {
					y=targetPos.y-2.0f;
				}
			}
		}
		// Band [-7.2, -4.32), which mirrors the first band. The team test pairs flip to team 1 at
		// homeSide 1 or team 0 at homeSide 2, and the offsets change sign, so that team's SW is
		// 0.5 below the ball and the other team's SW is 4.0 above it.
		if(targetPos.y<-4.32f && targetPos.y>=-7.2f) {
			if((tID == 1 && homeSide == 1) || (tID == 0 && homeSide == 2)) {
				if(p == Position.SW) {
					y=targetPos.y-0.5f;
				}
				if(p == Position.D) {
					y=targetPos.y;
				}
				if(p == Position.DM) {
					y=targetPos.y+0.5f;
				}
				if(p == Position.M) {
					y=targetPos.y+1.0f;
				}
				if(p == Position.AM) {
					y=targetPos.y+1.5f;
				}
				if(p == Position.F) {
					y=targetPos.y+2.0f;
				}
			} else {				
				if(p == Position.F) {
					y=targetPos.y;
				}
				if(p == Position.AM) {
					y=targetPos.y+0.5f;
				}
				if(p == Position.M) {
					y=targetPos.y+1.0f;
				}
				if(p == Position.DM) {
					y=targetPos.y+2.0f;
				}
				if(p == Position.D) {
					y=targetPos.y+3.0f;
				}
				if(p == Position.SW) {
					y=targetPos.y+4.0f;
				}
			}
		}
		
		// For targetPos.x greater than 0, the seven sides sit one unit apart, from 4.9 down to
		// -1.1; the first branch gives L the highest x and the other branch gives R the highest. A
		// targetPos.x of exactly 0 takes the else branch below.
		if(targetPos.x>0.0f) {
			if((tID == 0 && homeSide == 1) || (tID == 1 && homeSide == 2)) {
				if(s == Side.L) {
					x=4.9f;
				}
				if(s == Side.LC3) {
					x=3.9f;
				}
				if(s == Side.LC2) {
					x=2.9f;
				}
				if(s == Side.C) {
					x=1.9000001f;
				}
				if(s == Side.RC2) {
					x=0.9000001f;
				}
				if(s == Side.RC3) {
					x=-0.099999905f;
				}
				if(s == Side.R) {
					x=-1.0999999f;
				}
			} else {
				if(s == Side.L) {
					x=-1.0999999f;
				}
				if(s == Side.LC3) {
					x=-0.099999905f;
				}
				if(s == Side.LC2) {
					x=0.9000001f;
				}
				if(s == Side.C) {
					x=1.9000001f;
				}
				if(s == Side.RC2) {
					x=2.9f;
				}
				if(s == Side.RC3) {
					x=3.9f;
				}
				if(s == Side.R) {
					x=4.9f;
				}
			}
		} else {
			// For targetPos.x at or below 0, the same spacing is negated, from -4.9 up to 1.1, and
			// the same team test decides which end L takes.
			if((tID == 0 && homeSide == 1) || (tID == 1 && homeSide == 2)) {
				if(s == Side.L) {
					x=1.0999999f;
				}
				if(s == Side.LC3) {
					x=0.099999905f;
				}
				if(s == Side.LC2) {
					x=-0.9000001f;
				}
				if(s == Side.C) {
					x=-1.9000001f;
				}
				if(s == Side.RC2) {
					x=-2.9f;
				}
				if(s == Side.RC3) {
					x=-3.9f;
				}
				if(s == Side.R) {
					x=-4.9f;
				}
			} else {				
				if(s == Side.L) {
					x=-4.9f;
				}
				if(s == Side.LC3) {
					x=-3.9f;
				}
				if(s == Side.LC2) {
					x=-2.9f;
				}
				if(s == Side.C) {
					x=-1.9000001f;
				}
				if(s == Side.RC2) {
					x=-0.9000001f;
				}
				if(s == Side.RC3) {
					x=0.099999905f;
				}
				if(s == Side.R) {
					x=1.0999999f;
				}
			}
		}
		
		// Jitter comes after both axes are set, so a point can pass the bound before the clamp.
		// For example, SW in the first branch with targetPos.y=7.0 becomes 7.5 plus jitter, then
		// is cut to 7.18.
		x+=Random.Range(-0.5f, 0.5f);
		y+=Random.Range(-0.5f, 0.5f);

		
		// Applies the same ±5.38 by ±7.18 clamp as GetWantedPos.
		if(x>5.38f) { x=5.38f; }
		if(x<-5.38f) { x=-5.38f; }
		if(y>7.18f) { y=7.18f; }
		if(y<-7.18f) { y=-7.18f; }
		
		return new Vector2(x, y);
	}
	
	/// <summary>
	/// Computes kickoff places with the same Side grid as GetWantedPos, a positive y per Position
	/// and a smaller ±0.2 jitter. The kicking team's forwards start at y 0.05, and its slots 8 and
	/// 9 are fixed beside the origin. Players of the other team closer than 1.3 to the origin are
	/// pushed out to that radius. Everything is built for team 0 at homeSide 1 and mirrored at the
	/// end.
	/// </summary>
	public Vector2 GetKickoffPos(Position p, Side s, int tID, int pID, int homeSide, bool isKickoffTeam) {
		float x = 0.0f;
		float y = 0.0f;
		bool inv=false;
		
		if(p == Position.SW) {
			y=5.0f;
		}
		if(p == Position.D) {
			y=4.0f;
		}
		if(p == Position.DM) {
			y=3.0f;
		}
		if(p == Position.M) {
			y=2.0f;
		}
		if(p == Position.AM) {
			y=1.5f;
		}
		// Only F depends on isKickoffTeam, getting 0.05 for the kicking team and 1.0 for the
		// other.
		if(p == Position.F) {
			if(isKickoffTeam) {
				y = 0.05f;
			} else {
				y = 1.0f;
			}
		}
		
		if(s==Side.L) {
			x=3.0f;
		}
		if(s==Side.LC2) {
			x=1.0f;
		}
		if(s==Side.LC3) {
			x=1.5f;
		}
		if(s==Side.C) {
			x=0.0f;
		}
		if(s==Side.RC3) {
			x=-1.5f;
		}
		if(s==Side.RC2) {
			x=-1.0f;
		}
		if(s==Side.R) {
			x=-3.0f;
		}
		
		x+=Random.Range(-0.2f, 0.2f);
		y+=Random.Range(-0.2f, 0.2f);
		
		// Keeps a forward's y from dropping below 0.05 after jitter. Only a kicking-team forward
		// can go that low (0.05-0.2); the other team's forwards start at 1.0 and stay at 0.8 or
		// more.
		if(p == Position.F && y<0.05f) {
			y=0.05f;
		}
		
		// Slots 8 and 9 of the kicking team go to fixed points (0.05, 0.05) and (-0.2, 0.05),
		// whatever their Position or Side, replacing the jittered values. For an inverted team
		// these points are mirrored as well.
		if(isKickoffTeam && pID == 8) {
			x=0.05f;
			y=0.05f;
		}
		if(isKickoffTeam && pID == 9) {
			x=-0.2f;
			y=0.05f;
		}
		
		// For the other team, any point within 1.3 of the origin is scaled out along its own
		// direction to exactly 1.3. Example: a forward at (0, 1.0) is at distance 1.0, GetAngle
		// gives 90, cos is 0 and sin is 1, so the point moves to (0, 1.3).
		if(!isKickoffTeam && Vector2.Distance(new Vector2(x, y), Vector2.zero) < 1.3f) {
			float a = GetAngle(new Vector2(x, y), Vector2.zero);
			
			// With the angle from GetAngle, -cos(a) equals x/r and sin(a) equals y/r for distance
			// r, so these lines rescale (x, y) to length 1.3 without changing direction. xC holds
			// the temporary value for each axis in turn.
			float xC = Mathf.Cos(Mathf.Deg2Rad*a)*1.3f;
			x = 0-xC;
			xC = Mathf.Sin(Mathf.Deg2Rad*a)*1.3f;
			y =  0+xC;
		}
		
		// Uses the same team and home side test as GetWantedPos. The mirror is applied to the
		// final point, after the 1.3 rule; that circle is centred on the origin, so the order does
		// not change which points are pushed.
		if(tID == 0 && homeSide == 1) { inv=false; }
		if(tID == 1 && homeSide == 1) { inv=true; }
		if(tID == 0 && homeSide == 2) { inv=true; }
		if(tID == 1 && homeSide == 2) { inv=false; }
		
		if(inv) {
			return new Vector2(0-x, 0-y);
		} else {
			return new Vector2(x, y);
		}
	}
	
	/// <summary>
	/// Computes goal-kick places from the same Side grid and ±0.5 jitter as GetWantedPos, with each
	/// Position's y about one unit larger than its open-play base (SW 4.0 against 3.0, F -1.0
	/// against -1.9). The result is mirrored by the same team and home side test. There is no
	/// targetPos and no clamp, so each axis stays within 0.5 of the base grid or its mirror.
	/// </summary>
	public Vector2 GetGoalkickPos(Position p, Side s, int tID, int homeSide) {
		float x = 0.0f;
		float y = 0.0f;
		bool inv=false;
		
		if(p == Position.SW) {
			y=4.0f;
		}
		if(p == Position.D) {
			y=3.0f;
		}
		if(p == Position.DM) {
			y=2.0f;
		}
		if(p == Position.M) {
			y=1.0f;
		}
		if(p == Position.AM) {
			y=0.0f;
		}
		if(p == Position.F) {
			y=-1.0f;
		}
		
		if(s==Side.L) {
			x=3.0f;
		}
		if(s==Side.LC2) {
			x=1.0f;
		}
		if(s==Side.LC3) {
			x=1.5f;
		}
		if(s==Side.C) {
			x=0.0f;
		}
		if(s==Side.RC3) {
			x=-1.5f;
		}
		if(s==Side.RC2) {
			x=-1.0f;
		}
		if(s==Side.R) {
			x=-3.0f;
		}		
		x+=Random.Range(-0.5f, 0.5f);
		y+=Random.Range(-0.5f, 0.5f);

		if(tID == 0 && homeSide == 1) { inv=false; }
		if(tID == 1 && homeSide == 1) { inv=true; }
		if(tID == 0 && homeSide == 2) { inv=true; }
		if(tID == 1 && homeSide == 2) { inv=false; }
		
		if(inv) {
			return new Vector2(0-x, 0-y);
		} else {
			return new Vector2(x, y);
		}
	}
	
	/// <summary>
	/// Gives corner places: every player gets a point around (0, ±6) with up to 1.5 of jitter on
	/// each axis, whatever tID or pID is passed. The sign of y depends only on cornerTID and
	/// homeSide: team 0 at homeSide 1 and team 1 at homeSide 2 give -6, and the other two pairs
	/// give +6. Any other combination leaves y at 0.
	/// </summary>
	public Vector2 GetCornerPos(int tID, int pID, int homeSide, int cornerTID) {
		float x = 0.0f;
		float y = 0.0f;
		
		if(cornerTID == 0 && homeSide == 1) {
			y = -6.0f;
		}		
		if(cornerTID == 0 && homeSide == 2) {
			y = 6.0f;
		}
		if(cornerTID == 1 && homeSide == 1) {
			y = 6.0f;
		}
		if(cornerTID == 1 && homeSide == 2) {
			y = -6.0f;
		}
		
		x+=Random.Range(-1.5f, 1.5f);
		y+=Random.Range(-1.5f, 1.5f);
		
		// Only y can reach a bound here: 6 plus up to 1.5 of jitter gives up to 7.5, which is cut
		// to 7.18, while x stays within ±1.5.
		if(x>5.38f) { x=5.38f; }
		if(x<-5.38f) { x=-5.38f; }
		if(y>7.18f) { y=7.18f; }
		if(y<-7.18f) { y=-7.18f; }
		
		return new Vector2(x, y);
	}
	
	/// <summary>
	/// Returns a small offset without jitter, within ±0.6 on x and from -0.9 to 0.8 on y. The signs
	/// run opposite to GetWantedPos: here SW has the lowest y and F the highest, and L is negative.
	/// There is no team or home side input, so both teams get the same layout.
	/// </summary>
	public Vector2 GetButtonPos(Position p, Side s) {
  		float x = 0.0f;
		float y = 0.0f;
		
		if(p == Position.SW) {
			y=-0.9f;
		}
		if(p == Position.D) {
			y=-0.8f;
		}
		if(p == Position.DM) {
			y=-0.4f;
		}
		if(p == Position.M) {
			y=0.0f;
		}
		if(p == Position.AM) {
			y=0.4f;
		}
		if(p == Position.F) {
			y=0.8f;
		}
		
		// As in the other grids, LC3 at 0.3 lies wider than LC2 at 0.2.
		if(s==Side.L) {
			x=-0.6f;
		}
		if(s==Side.LC2) {
			x=-0.2f;
		}
		if(s==Side.LC3) {
			x=-0.3f;
		}
		if(s==Side.C) {
			x=0.0f;
		}
		if(s==Side.RC3) {
			x=0.3f;
		}
		if(s==Side.RC2) {
			x=0.2f;
		}
		if(s==Side.R) {
			x=0.6f;
		}
		
		return new Vector2(x, y);
	}
	
	/// <summary>
	/// Returns the direction from from to to in degrees, in [0, 360). Atan2 is called with (x, y)
	/// rather than (y, x), so the raw angle is measured from the +y axis; subtracting 90 and
	/// wrapping negative results gives the angle GetKickoffPos passes to Cos and Sin. Example: from
	/// (0, 1) to the origin, v = (0, -1), Atan2 gives 180, and minus 90 gives 90.
	/// </summary>
	private float GetAngle(Vector2 from, Vector2 to) {
		Vector2 v =  to - from;
		
		float angle = Mathf.Atan2(v.x, v.y)*Mathf.Rad2Deg;
		angle -= 90.0f;
		if(angle<0.0f) angle+=360.0f;
		
		return angle;
	}
	
	/// <summary>
	/// Steps through formations in the same order as FormationToString, from _3232 to _41221.
	/// getNext true moves one step forward and false one step back. Going back from _3232 or
	/// forward from _41221 returns the input unchanged, so the list does not wrap. A value with no
	/// branch here returns _3232.
	/// </summary>
	public Formations ChangeFormation(Formations _form, bool getNext) {
		
		if(_form == Formations._3232) {
			if(getNext) return Formations._3322;
			else return _form;
		}
		  
		if(_form == Formations._3322) {
			if(getNext) return Formations._343;
			else return Formations._3232;
		}
		if(_form == Formations._343) {
			if(getNext) return Formations._343D;
			else return Formations._3322;
		}
		if(_form == Formations._343D) {
			if(getNext) return Formations._352;
			else return Formations._343;
		}
		if(_form == Formations._352) {
			if(getNext) return Formations._361;
			else return Formations._343D;
		}
		if(_form == Formations._361) {
			if(getNext) return Formations._41212;
			else return Formations._352;
		}
		if(_form == Formations._41212) {
			if(getNext) return Formations._4132;
			else return Formations._361;
		}
		if(_form == Formations._4132) {
			if(getNext) return Formations._4141;
			else return Formations._41212;
		}
		if(_form == Formations._4141) {
			if(getNext) return Formations._4222;
			else return Formations._4132;
		}
		if(_form == Formations._4222) {
			if(getNext) return Formations._4231;
			else return Formations._4141;
		}
		if(_form == Formations._4231) {
			if(getNext) return Formations._4231A;
			else return Formations._4222;
		}
		if(_form == Formations._4231A) {
			if(getNext) return Formations._4231D;
			else return Formations._4231;
		}
		if(_form == Formations._4231D) {
			if(getNext) return Formations._4312;
			else return Formations._4231A;
		}
		if(_form == Formations._4312) {
			if(getNext) return Formations._4321;
			else return Formations._4231D;
		}
		if(_form == Formations._4321) {
			if(getNext) return Formations._433;
			else return Formations._4312;
		}
		if(_form == Formations._433) {
			if(getNext) return Formations._4411;
			else return Formations._4321;
		}
		if(_form == Formations._4411) {
			if(getNext) return Formations._442;
			else return Formations._433;
		}
		if(_form == Formations._442) {
			if(getNext) return Formations._442D;
			else return Formations._4411;
		}
		if(_form == Formations._442D) {
			if(getNext) return Formations._451;
			else return Formations._442;
		}
		if(_form == Formations._451) {
			if(getNext) return Formations._460;
			else return Formations._442D;
		}
		if(_form == Formations._460) {
			if(getNext) return Formations._532;
			else return Formations._451;
		}
		if(_form == Formations._532) {
			if(getNext) return Formations._541;
			else return Formations._460;
		}
		if(_form == Formations._541) {
			if(getNext) return Formations._41311;
			else return Formations._532;
		}
		if(_form == Formations._41311) {
			if(getNext) return Formations._41221;
			else return Formations._541;
		}
		if(_form == Formations._41221) {
			if(getNext) return _form;
			else return Formations._41311;
		}
		
		return Formations._3232;
	}

	

}
