// Stand-in for the vendor's S3 bucket "networkdetective" that holds the VM images: s3rver (npm)
// on 127.0.0.1:lab.s3Port, its files under lab.stateDir/s3. At start (and on reset) the lab makes
// two small bundles and puts them in the bucket:
//   download/Inspector2-HyperV.zip  a real zip (stored, no compression) holding Inspector2-HyperV.vhdx
//   download/Inspector2-VMware.ova  made bytes
// The installer's own client keys are registered so its signed requests are accepted.
'use strict';
const crypto = require('crypto');
const fs = require('fs');
const path = require('path');
const S3rver = require('s3rver');
const S3Object = require('s3rver/lib/models/object');
const { DUMMY_ACCOUNT } = require('s3rver/lib/models/account');

const BUCKET = 'networkdetective';
const ACCESS_KEY = 'AWS_ACCESS_KEY_PLACEHOLDER';
const SECRET_KEY = 'AWS_SECRET_KEY_PLACEHOLDER';

let server = null;

// Deterministic made bytes: a SHA-256 chain seeded by the name, `size` bytes long.
function madeBytes(seed, size) {
  const parts = [];
  let block = Buffer.from(seed);
  for (let n = 0; n < size; n += 32) {
    block = crypto.createHash('sha256').update(block).digest();
    parts.push(block);
  }
  return Buffer.concat(parts).subarray(0, size);
}

const CRC_TABLE = Array.from({ length: 256 }, (_, n) => {
  let c = n;
  for (let k = 0; k < 8; k++) c = c & 1 ? 0xedb88320 ^ (c >>> 1) : c >>> 1;
  return c >>> 0;
});

function crc32(buf) {
  let c = 0xffffffff;
  for (const b of buf) c = CRC_TABLE[(c ^ b) & 0xff] ^ (c >>> 8);
  return (c ^ 0xffffffff) >>> 0;
}

// A zip archive with one stored (uncompressed) entry.
function zipOne(name, data) {
  const nameBuf = Buffer.from(name);
  const crc = crc32(data);
  const time = 0, date = (2024 - 1980) << 9 | 1 << 5 | 1; // 2024-01-01 00:00
  const local = Buffer.alloc(30);
  local.writeUInt32LE(0x04034b50, 0);
  local.writeUInt16LE(20, 4);            // version needed
  local.writeUInt16LE(0, 6);             // flags
  local.writeUInt16LE(0, 8);             // method: store
  local.writeUInt16LE(time, 10);
  local.writeUInt16LE(date, 12);
  local.writeUInt32LE(crc, 14);
  local.writeUInt32LE(data.length, 18);  // compressed size
  local.writeUInt32LE(data.length, 22);  // uncompressed size
  local.writeUInt16LE(nameBuf.length, 26);
  local.writeUInt16LE(0, 28);            // extra length
  const central = Buffer.alloc(46);
  central.writeUInt32LE(0x02014b50, 0);
  central.writeUInt16LE(20, 4);          // version made by
  central.writeUInt16LE(20, 6);          // version needed
  central.writeUInt16LE(0, 8);
  central.writeUInt16LE(0, 10);
  central.writeUInt16LE(time, 12);
  central.writeUInt16LE(date, 14);
  central.writeUInt32LE(crc, 16);
  central.writeUInt32LE(data.length, 20);
  central.writeUInt32LE(data.length, 24);
  central.writeUInt16LE(nameBuf.length, 28);
  // extra, comment, disk, internal and external attributes stay 0
  central.writeUInt32LE(0, 42);          // offset of the local header
  const cdOffset = local.length + nameBuf.length + data.length;
  const cdSize = central.length + nameBuf.length;
  const end = Buffer.alloc(22);
  end.writeUInt32LE(0x06054b50, 0);
  end.writeUInt16LE(1, 8);               // entries on this disk
  end.writeUInt16LE(1, 10);              // entries in all
  end.writeUInt32LE(cdSize, 12);
  end.writeUInt32LE(cdOffset, 16);
  return Buffer.concat([local, nameBuf, data, central, nameBuf, end]);
}

function bundles() {
  return {
    'download/Inspector2-HyperV.zip': zipOne('Inspector2-HyperV.vhdx', madeBytes('Inspector2-HyperV.vhdx', 6144)),
    'download/Inspector2-VMware.ova': madeBytes('Inspector2-VMware.ova', 5120),
  };
}

async function putBundles() {
  await server.store.putBucket(BUCKET);
  for (const [key, content] of Object.entries(bundles())) {
    await server.store.putObject(new S3Object(BUCKET, key, content, { 'content-type': 'application/octet-stream' }));
  }
}

async function start(lab) {
  DUMMY_ACCOUNT.createKeyPair(ACCESS_KEY, SECRET_KEY);
  const directory = path.join(lab.stateDir, 's3');
  fs.mkdirSync(directory, { recursive: true });
  server = new S3rver({ address: '127.0.0.1', port: lab.s3Port, directory, silent: true });
  await server.run();
  await putBundles();
}

// Puts the two bundles back as they were made (whatever happened to the bucket meanwhile).
async function reset(lab, opts) {
  if (server) await putBundles();
}

// The bytes of an object as the bucket holds them now, or null when there is no such object.
async function read(key) {
  try {
    const object = await server.store.getObject(BUCKET, key);
    if (!object || !object.content) return null;
    const chunks = [];
    for await (const chunk of object.content) chunks.push(chunk);
    return Buffer.concat(chunks);
  } catch (e) {
    return null;
  }
}

async function stop() {
  if (server) await server.close();
  server = null;
}

module.exports = { start, reset, read, stop, BUCKET };
