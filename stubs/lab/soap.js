// Stand-in for the vendor's account sign-in web service (ASMX, SOAP 1.1) at /ws/caltero_na_ws.asmx
// on the lab's HTTPS server. One operation, GetUnactivatedApplianceIds(user, password): answers the
// account's appliances that are not activated, from accounts.json (or opts.accounts on reset);
// a wrong user or password answers a SOAP fault "Authentication Failed".
'use strict';
const fs = require('fs');
const path = require('path');

const PATH = '/ws/caltero_na_ws.asmx';
const NS = 'http://tempuri.org/';
const FLAGS = ['IsInspector', 'IsDetector', 'IsReportGenerator', 'IsReportServer', 'IsGdpr', 'IsInspector2'];

let accounts = [];

function reset(lab, opts) {
  const file = (opts && opts.accounts) || path.join(lab.dir, 'accounts.json');
  accounts = JSON.parse(fs.readFileSync(file, 'utf8')).accounts;
}

function unescapeXml(s) {
  return s.replace(/&(#x[0-9a-f]+|#[0-9]+|lt|gt|amp|quot|apos);/gi, (m, e) => {
    if (e[0] === '#') return String.fromCodePoint(e[1] === 'x' || e[1] === 'X' ? parseInt(e.slice(2), 16) : parseInt(e.slice(1), 10));
    return { lt: '<', gt: '>', amp: '&', quot: '"', apos: "'" }[e.toLowerCase()];
  });
}

function escapeXml(s) {
  return String(s).replace(/[<>&"']/g, c => ({ '<': '&lt;', '>': '&gt;', '&': '&amp;', '"': '&quot;', "'": '&apos;' }[c]));
}

// The text of element <name> (any prefix), "" when empty or self-closing, null when absent.
function elementText(xml, name) {
  const m = new RegExp('<(?:[\\w.-]+:)?' + name + '(?:\\s[^>]*)?(?:/>|>([\\s\\S]*?)</(?:[\\w.-]+:)?' + name + '\\s*>)').exec(xml);
  if (!m) return null;
  const inner = (m[1] || '').replace(/<!\[CDATA\[([\s\S]*?)\]\]>/g, (x, t) => t.replace(/&/g, '&amp;').replace(/</g, '&lt;'));
  return unescapeXml(inner);
}

function envelope(body) {
  return '<?xml version="1.0" encoding="utf-8"?>' +
    '<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">' +
    '<soap:Body>' + body + '</soap:Body></soap:Envelope>';
}

function fault(code, text) {
  return envelope('<soap:Fault><faultcode>' + code + '</faultcode><faultstring>' + escapeXml(text) + '</faultstring><detail /></soap:Fault>');
}

function applianceXml(a) {
  const flag = f => (a[f[0].toLowerCase() + f.slice(1)] ? 'true' : 'false');
  return '<Appliance><Id>' + escapeXml(a.id) + '</Id>' + FLAGS.map(f => '<' + f + '>' + flag(f) + '</' + f + '>').join('') + '</Appliance>';
}

// Returns { status, xml }.
function answer(soapAction, body) {
  const action = (soapAction || '').replace(/^"|"$/g, '');
  if ((action && action !== NS + 'GetUnactivatedApplianceIds') || elementText(body, 'GetUnactivatedApplianceIds') === null) {
    return { status: 500, xml: fault('soap:Client', 'Server did not recognize the value of HTTP Header SOAPAction: ' + action + '.') };
  }
  const user = elementText(body, 'user') || '';
  const password = elementText(body, 'password') || '';
  const account = accounts.find(a => a.user.toLowerCase() === user.trim().toLowerCase() && a.password === password);
  if (!account) {
    return { status: 500, xml: fault('soap:Server', 'Server was unable to process request. ---> Authentication Failed') };
  }
  const list = account.appliances.filter(a => !a.activated).map(applianceXml).join('');
  return {
    status: 200,
    xml: envelope('<GetUnactivatedApplianceIdsResponse xmlns="' + NS + '"><GetUnactivatedApplianceIdsResult>' + list +
      '</GetUnactivatedApplianceIdsResult></GetUnactivatedApplianceIdsResponse>'),
  };
}

function handle(lab, req, res) {
  const chunks = [];
  req.on('data', c => chunks.push(c));
  req.on('end', () => {
    let result;
    if (new URL(req.url, 'https://localhost').pathname.toLowerCase() !== PATH) {
      res.writeHead(404, { 'Content-Type': 'text/plain' });
      return res.end('Not found\n');
    }
    if (req.method !== 'POST') {
      result = { status: 500, xml: fault('soap:Client', 'Only SOAP 1.1 POST requests are served.') };
    } else {
      result = answer(req.headers.soapaction, Buffer.concat(chunks).toString('utf8'));
    }
    const body = Buffer.from(result.xml, 'utf8');
    res.writeHead(result.status, { 'Content-Type': 'text/xml; charset=utf-8', 'Content-Length': body.length });
    res.end(body);
  });
}

module.exports = { reset, handle, answer };
