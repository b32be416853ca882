#!/usr/bin/env python3
"""Stand-in for a Fallout 2 install, made for trying the program: no game data ships with FODE.
Builds a small Fallout 2 style game folder for trying FODE by hand (python3 stubs/sample-game.py DIR):
fallout2.cfg, master.dat and critter.dat (DAT2, some entries zlib-packed) and an empty data/ folder. Text files end their lines in CRLF, as the game's own do."""
import os, struct, sys, zlib

out = sys.argv[1] if len(sys.argv) > 1 else "fo2"
os.makedirs(os.path.join(out, "data"), exist_ok=True)

def be(v, n): return v.to_bytes(n, "big", signed=False)

def frm(frames, w=8, h=6, dirs=1, seed=1):
    """FRM: header of 62 bytes, then frames (w*h pixels), big-endian."""
    body = b""; offs = []
    for d in range(6):
        if d < dirs:
            offs.append(len(body))
            for f in range(frames):
                px = bytes(((x * 7 + y * 13 + f * 29 + d * 41 + seed * 3) % 228) + 1 for y in range(h) for x in range(w))
                body += be(w, 2) + be(h, 2) + be(len(px), 4) + be(0, 2) + be(0, 2) + px
        else:
            offs.append(0)
    hdr = be(4, 4) + be(10, 2) + be(0, 2) + be(frames, 2) + b"".join(be(0, 2) for _ in range(6)) * 2
    hdr += b"".join(be(o, 4) for o in offs) + be(len(body), 4)
    assert len(hdr) == 62
    return hdr + body

def rix(w=16, h=10):
    pal = bytes((i * 3 + c * 20) % 64 for i in range(256) for c in range(3))
    px = bytes((x * 16 + y * 8) % 256 for y in range(h) for x in range(w))
    return b"RIX3" + w.to_bytes(2, "little") + h.to_bytes(2, "little") + b"\xaf\x00" + pal + px

def color_pal():
    pal = bytes(min(63, (i * c) % 64) for i in range(256) for c in (1, 2, 3))
    return pal + bytes((r + g + b) % 229 for r in range(32) for g in range(32) for b in range(32))

def pro(ptype, pid, desc, fid, extra):
    b = bytearray(be(ptype, 1) + b"\x00" + be(pid, 2) + be(desc, 4) + be(ptype, 1) + b"\x00" + be(fid, 2)
                  + be(8, 4) + be(65536, 4) + be(0x20, 4))
    return bytes(b + extra)

def critter_pro(pid, desc, fid):
    b = bytearray(pro(1, pid, desc, fid, bytes(416 - 24)))
    for i in range(35):                      # base stats 48.., extra 188..
        b[48 + i * 4:52 + i * 4] = be(5 + i, 4)
    for i in range(18):                      # skills 328..
        b[328 + i * 4:332 + i * 4] = be(10 * i, 4)
    b[400:404] = be(1, 4); b[404:408] = be(75, 4); b[408:412] = be(2, 4)
    return bytes(b)

def msg(lines): return "".join("{%d}{}{%s}\r\n" % kv for kv in lines).encode()

master = {
    "color.pal": color_pal(),
    "proto\\items\\items.lst": b"00000001.pro\r\n00000002.pro\r\n",
    "proto\\items\\00000001.pro": pro(0, 1, 100, 0, bytes(33)),
    "proto\\items\\00000002.pro": pro(0, 2, 200, 1, bytes(33)),
    "proto\\critters\\critters.lst": b"00000001.pro\r\n",
    "proto\\critters\\00000001.pro": critter_pro(1, 100, 0),
    "proto\\scenery\\scenery.lst": b"00000001.pro\r\n",
    "proto\\scenery\\00000001.pro": pro(2, 1, 100, 0, bytes(20)),
    "proto\\walls\\walls.lst": b"00000001.pro\r\n",
    "proto\\walls\\00000001.pro": pro(3, 1, 100, 0, bytes(12)),
    "proto\\tiles\\tiles.lst": b"00000001.pro\r\n",
    "proto\\tiles\\00000001.pro": pro(4, 1, 100, 0, be(3, 4) + b"\x01"),
    "proto\\misc\\misc.lst": b"00000001.pro\r\n",
    "proto\\misc\\00000001.pro": pro(5, 1, 100, 0, bytes(8)),
    "text\\english\\game\\pro_item.msg": msg([(100, "Leather Jacket"), (101, "A tough jacket."), (200, "Stimpak"), (201, "Heals.")]),
    "text\\english\\game\\pro_crit.msg": msg([(100, "Raider"), (101, "A mean raider.")]),
    "text\\english\\game\\pro_scen.msg": msg([(100, "Rock")]),
    "text\\english\\game\\pro_wall.msg": msg([(100, "Brick Wall")]),
    "text\\english\\game\\pro_tile.msg": msg([(100, "Sand Tile")]),
    "text\\english\\game\\pro_misc.msg": msg([(100, "Exit Grid")]),
    "text\\english\\game\\proto.msg": msg([(100 + i, m) for i, m in enumerate(
        ["Glass", "Metal", "Plastic", "Wood", "Dirt", "Stone", "Cement", "Leather"])]
        + [(400, "Biped"), (401, "Quadruped"), (402, "Robotic")]
        + [(1450 + i, "Kill type %d" % i) for i in range(19)]),
    "text\\english\\dialog\\abel.msg": msg([(100, "Hello there."), (101, "Go away.")]),
    "text\\english\\dialog\\bob.msg": msg([(100, "I am Bob.")]),
    "text\\english\\dialog\\readme.txt": b"not a message file\r\n",
    "art\\items\\items.lst": b"jacket.frm\r\nstimpak.frm\r\n",
    "art\\items\\jacket.frm": frm(1, 12, 8, seed=2),
    "art\\items\\stimpak.frm": frm(1, 6, 10, seed=3),
    "art\\backgrnd\\backgrnd.lst": b"desert.frm\r\n",
    "art\\backgrnd\\desert.frm": frm(3, 40, 30, seed=4),
    "art\\intrface\\intrface.lst": b"iface.frm\r\n",
    "art\\intrface\\iface.frm": frm(2, 30, 10, seed=5),
    "art\\heads\\heads.lst": b"elder,1,2,3\r\n",
    "art\\heads\\elderbp.frm": frm(4, 20, 20, seed=6),
    "art\\heads\\eldernf1.frm": frm(2, 20, 20, seed=7),
    "art\\inven\\inven.lst": b"ijacket.frm\r\n",
    "art\\inven\\ijacket.frm": frm(1, 16, 16, seed=8),
    "art\\misc\\misc.lst": b"grid.frm\r\n",
    "art\\misc\\grid.frm": frm(6, 10, 10, seed=9),
    "art\\scenery\\scenery.lst": b"rock.frm\r\n",
    "art\\scenery\\rock.frm": frm(1, 14, 9, seed=10),
    "art\\skilldex\\skilldex.lst": b"lockpick.frm\r\n",
    "art\\skilldex\\lockpick.frm": frm(1, 10, 12, seed=11),
    "art\\tiles\\tiles.lst": b"sand.frm\r\n",
    "art\\tiles\\sand.frm": frm(1, 16, 8, seed=12),
    "art\\walls\\walls.lst": b"brick.frm\r\n",
    "art\\walls\\brick.frm": frm(1, 10, 20, dirs=6, seed=13),
    "art\\splash\\splash0.rix": rix(16, 10),
    "art\\splash\\splash1.rix": rix(20, 12),
}
critter = {
    "art\\critters\\critters.lst": b"hmjmps,11,1\r\nhanpwr,13,1\r\n",
    "art\\critters\\hmjmpsaa.frm": frm(4, 10, 16, dirs=6, seed=14),
    "art\\critters\\hmjmpsab.frm": frm(8, 10, 16, dirs=6, seed=15),
    "art\\critters\\hmjmpsba.frm": frm(5, 16, 10, dirs=6, seed=16),
}
for d in range(6):
    critter["art\\critters\\hanpwraa.fr%d" % d] = frm(3, 12, 18, seed=20 + d)

def dat(files, path):
    data = b""; tree = b""
    for i, (name, body) in enumerate(sorted(files.items())):
        packed = i % 2 == 0 and not name.endswith(".pal")
        stored = zlib.compress(body) if packed else body
        tree += struct.pack("<i", len(name)) + name.encode() + bytes([1 if packed else 0]) \
            + struct.pack("<iii", len(body), len(stored), len(data))
        data += stored
    tree = struct.pack("<i", len(files)) + tree
    total = len(data) + len(tree) + 8
    with open(path, "wb") as f:
        f.write(data + tree + struct.pack("<ii", len(tree), total))

dat(master, os.path.join(out, "master.dat"))
dat(critter, os.path.join(out, "critter.dat"))
with open(os.path.join(out, "fallout2.cfg"), "w") as f:
    f.write("[system]\r\nmaster_dat=master.dat\r\nmaster_patches=data\r\ncritter_dat=critter.dat\r\ncritter_patches=data\r\n\r\n[sound]\r\nmusic_volume=22524\r\n")
print(out)
